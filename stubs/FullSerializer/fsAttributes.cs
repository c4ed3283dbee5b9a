// Replacement of FullSerializer's attributes: fsIgnore, fsProperty and fsObject.
using System;

namespace FullSerializer
{
	/// <summary>Keeps a field or property out of the JSON.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class fsIgnoreAttribute : Attribute
	{
	}

	/// <summary>Serializes a member that is not serialized by default (private field, non-auto property), optionally under another name.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class fsPropertyAttribute : Attribute
	{
		public string Name;

		public fsPropertyAttribute()
		{
		}

		public fsPropertyAttribute(string name)
		{
			Name = name;
		}
	}

	/// <summary>Marks a serialized class; it changes nothing.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class fsObjectAttribute : Attribute
	{
	}
}
