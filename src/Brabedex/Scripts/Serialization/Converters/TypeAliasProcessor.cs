/*
 * Maps full CLR type names to short aliases when writing and back again when reading. The
 * constructor scans this class's own assembly for types marked with JsonTypeNameAttribute and
 * takes the first such attribute's Name. It then adds "float" for System.Single and "int" for
 * System.Int32.
 */
using System;
using System.Collections.Generic;
using Assets.Brabedex.Scripts.Serialization.Json;
using System.Linq;
using Assets.Telriren.UnityUtils.Extensions;

namespace Brabedex.Scripts.Serialization.Converters
{
    public class TypeAliasProcessor : TypeNameProcessor
    {
	    private readonly Dictionary<string, string> _nameToType = new Dictionary<string, string>();
	    private readonly Dictionary<string, string> _typeToName = new Dictionary<string, string>();

	    public TypeAliasProcessor()
	    {
			foreach (var type in GetType().Assembly.GetTypes().Where(x => x.GetCustomAttributes(false).Any(y => y is JsonTypeNameAttribute)))
		    {
			    string name = type.GetCustomAttributes(false).OfType<JsonTypeNameAttribute>().First().Name;

			    Add(name, type);
		    }
		    
			Add("float", typeof(float));
            Add("int", typeof(int));
		}

	    /// <summary>
	    /// Both directions are registered in one step, which keeps the two maps inverse to each
	    /// other; Dictionary.Add throws if an alias or a type is registered twice.
	    /// </summary>
	    private void Add(string name, Type type)
	    {
		    _nameToType.Add(name, type.FullName);
			_typeToName.Add(type.FullName, name);
	    }

		protected override string SerializeTypeName(string typeName)
        {
	       return ReplaceName(typeName, _typeToName);
        }

        protected override string DeserializeTypeName(string typeName)
        {
	        return ReplaceName(typeName, _nameToType);
        }

        private string ReplaceName(string name, Dictionary<string, string> aliasMap)
	    {
		    return aliasMap.TryGetValue(name);
	    }
    }
}
