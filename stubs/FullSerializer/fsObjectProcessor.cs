// Replacement of FullSerializer's fsObjectProcessor: hooks run around the (de)serialization of each value whose storage type it processes.
using System;

namespace FullSerializer
{
	public abstract class fsObjectProcessor
	{
		public virtual bool CanProcess(Type type)
		{
			return true;
		}

		public virtual void OnBeforeSerialize(Type storageType, object instance)
		{
		}

		/// <summary>Runs after the value's data is complete, "$type" included.</summary>
		public virtual void OnAfterSerialize(Type storageType, object instance, ref fsData data)
		{
		}

		/// <summary>Runs before "$type" is read, so it may rewrite it.</summary>
		public virtual void OnBeforeDeserialize(ref fsData data)
		{
		}

		public virtual void OnAfterDeserialize(Type storageType, object instance)
		{
		}
	}
}
