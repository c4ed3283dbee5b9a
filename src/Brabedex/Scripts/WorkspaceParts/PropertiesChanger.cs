using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Tells the property editors that a value changed outside them; none is shown yet.
	/// </summary>
	public class PropertiesChanger
	{
		public void RefreshProperty(ItemBase item, string propertyName)
		{
		}
	}
}
