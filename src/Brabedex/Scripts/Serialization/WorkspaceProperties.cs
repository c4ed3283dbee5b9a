/*
 * Snapshots a workspace's view, meaning its scroll position, its zoom and whether transitions are
 * shown, and Load writes the same three values back.
 */
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.UI;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;

namespace Brabedex.Scripts.Serialization
{
    [JsonTypeName("WorkspaceProperties")]
    public class WorkspaceProperties
    {
        public SerializableVector2 Position;
        public float Zoom;
        public bool IsAnimationsVisible;

	    public WorkspaceProperties(Workspace workspace)
        {
	        this.Position = (SerializableVector2) workspace.ScrollableContainer.ContentPosition;
	        this.Zoom = workspace.ScrollableContainer.Zoom;
	        this.IsAnimationsVisible = workspace.TopPanel.IsTransitionsOn;
        }

	    public WorkspaceProperties()
	    {
	    }

	    public void Load(WorkspaceBase workspaceBase)
	    {
		    // Only a Workspace that passes its own bool test is restored; any other WorkspaceBase,
		    // or a failing one, leaves the view untouched.
		    if (workspaceBase is Workspace workspace && workspace)
		    {
			    workspace.ScrollableContainer.ContentPosition = (Vector2)Position;
			    workspace.ScrollableContainer.Zoom = Zoom;
			    workspace.TopPanel.IsTransitionsOn = IsAnimationsVisible;
		    }
	    }
    }
}
