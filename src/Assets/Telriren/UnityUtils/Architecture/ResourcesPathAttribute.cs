using System;

namespace Assets.Telriren.UnityUtils.Architecture
{
	/// <summary>
	/// The Resources path of the prefab that ResourcesSingleton clones for this component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ResourcesPathAttribute : Attribute
	{
		public string Path { get; }

		public ResourcesPathAttribute(string path, bool isImporting)
		{
			Path = path;
		}
	}
}
