using System;

namespace Assets.Brabedex.Scripts.Serialization.Json
{
	/// <summary>
	/// The short name written in "$type" in place of the type's full name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
	public class JsonTypeNameAttribute : Attribute
	{
		public string Name { get; }

		public JsonTypeNameAttribute(string name)
		{
			Name = name;
		}
	}
}
