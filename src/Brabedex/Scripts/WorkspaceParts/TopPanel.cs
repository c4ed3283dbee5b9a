using Assets.Telriren.UnityUtils.UI;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The bar above the workspace; it switches whether transitions are shown.
	/// </summary>
	public class TopPanel : RectTransformBehaviour
	{
		public bool IsTransitionsOn { get; set; }
	}
}
