/*
 * FullSerializer processor that rewrites the $type entry of serialized objects: after
 * serialization through SerializeTypeName and before deserialization through DeserializeTypeName,
 * both supplied by subclasses. CanProcess accepts every non-primitive type.
 */
using Assets.Telriren.UnityUtils.Extensions;

using FullSerializer;

using System;
using System.Collections.Generic;

namespace Brabedex.Scripts.Serialization.Converters
{
    public abstract class TypeNameProcessor : fsObjectProcessor
    {
        public static readonly string TypeField = "$type";

        public override bool CanProcess(Type type)
        {
            return !type.IsPrimitive;
        }

        public override void OnAfterSerialize(Type storageType, object instance, ref fsData data)
        {
            base.OnAfterSerialize(storageType, instance, ref data);
            ProcessData(data, false);
        }

        public override void OnBeforeDeserialize(ref fsData data)
        {
            base.OnBeforeDeserialize(ref data);
            ProcessData(data, true);
        }

        protected abstract string SerializeTypeName(string typeName);
        protected abstract string DeserializeTypeName(string typeName);

        private void ProcessData(fsData data, bool isDeserialize)
        {
            // Only object data can carry a type entry; lists and plain values pass through, and
            // only this node's own entry is rewritten.
            if (data.IsDictionary)
            {
                Dictionary<string, fsData> dictionary = data.AsDictionary;
                fsData typeField = dictionary.TryGetValue(TypeField);
                if (typeField != null)
                {
                    string newTypeName = isDeserialize ? DeserializeTypeName(typeField.AsString) : SerializeTypeName(typeField.AsString);
                    // A null mapping result leaves the stored name as it was.
                    if (newTypeName != null)
                    {
                        // The dictionary entry is replaced in place rather than reassigning data.
                        dictionary[TypeField] = new fsData(newTypeName);
                    }
                }
            }
        }
    }
}
