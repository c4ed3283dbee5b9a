using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Tells the property editors that a value changed outside them; no property editor is shown, so it does nothing.
	/// </summary>
	public class PropertiesChanger
	{
		public void RefreshProperty(ItemBase item, string propertyName)
		{
		}
	}
}
