using System;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The bar above the workspace; it switches whether transitions are shown.
	/// </summary>
	public class TopPanel : RectTransformBehaviour
	{
		private bool _isTransitionsOn;

		public event Action<bool> TransitionsChangeEvent;

		public bool IsTransitionsOn
		{
			get { return _isTransitionsOn; }
			set
			{
				if (_isTransitionsOn != value)
				{
					_isTransitionsOn = value;
					TransitionsChangeEvent.Dispatch(value);
				}
			}
		}
	}
}
