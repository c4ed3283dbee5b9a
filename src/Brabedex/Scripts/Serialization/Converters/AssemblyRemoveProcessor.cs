/*
 * Type names pass through unchanged when written; when read, the trailing ", Assembly-CSharp"
 * qualifier is removed so the name is matched as a bare full type name.
 */
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Brabedex.Scripts.Serialization.Converters
{
    public class AssemblyRemoveProcessor : TypeNameProcessor
    {
        private static readonly string TypeField = "$type";

        private const string TrimString = ", Assembly-CSharp";
        protected override string SerializeTypeName(string typeName)
        {
            return typeName;
        }

        protected override string DeserializeTypeName(string typeName)
        {
            return typeName.RemoveAtEnd(TrimString);
        }
    }
}
