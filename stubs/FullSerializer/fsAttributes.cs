// Replacement of FullSerializer's attributes: fsIgnore, fsProperty and fsObject.
using System;

namespace FullSerializer
{
	/// <summary>Keeps a field or property out of the JSON.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class fsIgnoreAttribute : Attribute
	{
	}

	/// <summary>Serializes a member that is not serialized by default (private field, non-auto property).</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class fsPropertyAttribute : Attribute
	{
	}

	/// <summary>Marks a serialized class; it changes nothing.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class fsObjectAttribute : Attribute
	{
	}
}
