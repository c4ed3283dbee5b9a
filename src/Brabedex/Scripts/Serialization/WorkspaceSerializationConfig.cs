/*
 * Serialization settings bound to one workspace. Property values are always requested, each one
 * being the workspace's initial value for that item and property, and the per-item OnSerialize
 * hook does nothing.
 */
using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.WorkspaceParts;

namespace Brabedex.Scripts.Serialization
{
	public class WorkspaceSerializationConfig : ISerializationConfig
	{
		private readonly WorkspaceBase _workspace;

		public WorkspaceSerializationConfig(WorkspaceBase workspace)
		{
			_workspace = workspace;
		}

		public bool IsGetPropertyValue => true;

		public void OnSerialize(ISerializable item, ISerializedItemData data)
		{
		}

		public object GetPropertyValue(ItemBase item, string property)
		{
			return _workspace.GetInitialPropertyValue(item, property);
		}
	}
}
