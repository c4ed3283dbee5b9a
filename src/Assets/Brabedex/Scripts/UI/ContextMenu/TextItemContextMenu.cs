using Assets.Telriren.UnityTools.Behaviour;

namespace Assets.Brabedex.Scripts.UI.ContextMenu
{
	/// <summary>
	/// The context menu a text item opens.
	/// </summary>
	public class TextItemContextMenu : BehaviourBase
	{
	}
}
