using System;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Tells the property editors that a value changed outside them.
	/// </summary>
	public class PropertiesChanger
	{
		public event Action<ItemBase, string> RefreshEvent;

		public void RefreshProperty(ItemBase item, string propertyName)
		{
			RefreshEvent.Dispatch(item, propertyName);
		}
	}
}
