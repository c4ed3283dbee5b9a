using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// What items need from the place they live in (the editor, or a view that only shows them).
	/// </summary>
	public class WorkspaceBase : BehaviourBase
	{
		[SerializeField] private Transform _removedItems;

		/// <summary>
		/// An inactive holder of the items taken out of the document, kept for undo.
		/// </summary>
		public Transform RemovedItems => _removedItems;

		/// <summary>
		/// The value a property has in the document, whatever the item shows at the moment.
		/// </summary>
		public virtual object GetInitialPropertyValue(ItemBase item, string property)
		{
			return item.Properties[property].GetValue(item);
		}
	}
}
