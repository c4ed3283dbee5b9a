using Assets.Brabedex.Scripts.Constants;
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;
using UnityEngine.UI;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Scales the canvas of its object for the screen's DPI and the saved interface scale, from the
	/// start on.
	/// </summary>
	public class BrabedexDPIAdjuster : BehaviourBase
	{
		protected override void Awake()
		{
			base.Awake();
			ApplyScaleFactor();
		}

		public void ApplyScaleFactor()
		{
			var dpiFactor = DebugConstants.DebugDPIMult ?? (Screen.dpi > 0 ? Screen.dpi / BrabedexConstants.DefaultDPI : 1);
			GetComponent<CanvasScaler>().scaleFactor = dpiFactor * BrabedexData.Instance.InterfaceScale;
		}
	}
}
