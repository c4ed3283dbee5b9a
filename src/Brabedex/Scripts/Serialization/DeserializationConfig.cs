/*
 * Carries the state of one deserialization run: a pool of existing items that can be reused by
 * name, the names of properties to skip, the artboards created so far keyed by name, and two
 * restore flags.
 */
using System.Collections.Generic;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;

namespace Brabedex.Scripts.Serialization
{
    public class DeserializationConfig
    {
	    public readonly Dictionary<string, Artboard> DeserializedArtboards = new Dictionary<string, Artboard>();

	    private readonly Dictionary<string, ItemBase> _existingItems;

	    public readonly List<string> IgnoredProperties;

	    public bool RestorePositionInArtboard = false;

	    public bool RestoreId = true;

	    public DeserializationConfig()
	    {
		    _existingItems = new Dictionary<string, ItemBase>();
		    IgnoredProperties = new List<string>();
	    }

	    /// <summary>
	    /// The existing-items dictionary is kept as given, not copied, so CreateItem removes
	    /// entries from the caller's own dictionary.
	    /// </summary>
	    public DeserializationConfig(Dictionary<string, ItemBase> existingItems, List<string> ignoredProperties)
	    {
		    this._existingItems = existingItems;
		    this.IgnoredProperties = ignoredProperties ?? new List<string>();
	    }

	    public DeserializationConfig(Dictionary<string, ItemBase> existingItems) : this(existingItems, new List<string>())
	    {
    }

	    /// <summary>
	    /// Returns an existing item only when one is stored under data.Name and data.ItemMatches
	    /// accepts it. It then drops that item from the pool so it is handed out once; otherwise it
	    /// returns null.
	    /// </summary>
	    public virtual ItemBase CreateItem(Symbol symbol, ItemBaseData data)
	    {
		    ItemBase item = _existingItems?.TryGetValue(data.Name);

		    if (item != null && data.ItemMatches(symbol, item))
		    {
			    _existingItems.Remove(data.Name);
			    return item;
		    }

		    return null;
	    }

	    public void IgnoreProperty(ItemProperty property)
	    {
		    string name = property.ToString();
		    if (!IgnoredProperties.Contains(name))
		    {
			    IgnoredProperties.Add(name);
		    }
	    }

	    public void AddArtboard(string artboardName, Artboard result)
	    {
		    // Dictionary.Add throws if a second artboard with the same name is added.
		    DeserializedArtboards.Add(artboardName, result);
	    }
    }
}
