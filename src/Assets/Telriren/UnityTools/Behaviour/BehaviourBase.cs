using System.Threading.Tasks;
using Assets.Telriren.UnityUtils.Architecture;
using Assets.Telriren.UnityUtils.Threading;
using UnityEngine.EventSystems;
using Utils;

namespace Assets.Telriren.UnityTools.Behaviour
{
	/// <summary>
	/// Base of the library's behaviours: the UI life cycle of UIBehaviour plus an awaitable frame.
	/// </summary>
	public class BehaviourBase : UIBehaviour
	{
		protected override void Awake()
		{
			base.Awake();
			MainThread.Initialize();
		}

		/// <summary>
		/// Completes in the next frame's Update.
		/// </summary>
		protected Task NextFrame()
		{
			return SelfCreatingSingleton<NextFrameCaller>.Instance.NextFrame();
		}
	}
}
