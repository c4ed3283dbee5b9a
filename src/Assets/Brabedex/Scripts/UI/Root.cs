using Externals.Telriren.UnityUtils.Performance;
using UnityEngine;

namespace Assets.Brabedex.Scripts.UI
{
	/// <summary>
	/// The root of the main window: the way to its main parts.
	/// </summary>
	public class Root : MonoBehaviour
	{
		[SerializeField] private Workspace _workspace;
		[SerializeField] private BackgroundFPSSwitcher _fpsSwitcher;

		public Workspace Workspace => _workspace;
		public BackgroundFPSSwitcher FpsSwitcher => _fpsSwitcher;
	}
}
