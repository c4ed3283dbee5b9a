/*
 * Writes an ISerializableObject that reports itself empty as JSON null and hands everything else
 * to the reflected converter; reading is left entirely to the reflected base.
 */
using System;
using Assets.Brabedex.Scripts.CopyPaste;
using FullSerializer;
using FullSerializer.Internal;

namespace Brabedex.Scripts.Serialization.Converters
{
    public class ObjectConverter : fsReflectedConverter
    {
        public override bool CanProcess(Type type)
        {
            // Never chosen by type matching, so it applies only where a type names it as its
            // converter directly.
            return false;
        }

        public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
        {
            if (instance is ISerializableObject so && so.IsEmpty)
            {
                serialized = fsData.Null;
                return fsResult.Success;
            }
            else
            {
                return base.TrySerialize(instance, out serialized, storageType);
            }
        }
    }
}
