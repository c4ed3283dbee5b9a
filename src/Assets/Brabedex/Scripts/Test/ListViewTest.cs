/*
 * Fills the ListView on this same GameObject with ten identical string entries during Awake.
 */
using Assets.Telriren.UnityTools.Behaviour;
using UIWidgets;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Test
{
	public class ListViewTest : BehaviourBase
	{
		private ListView _listView;
		
		protected override void Awake()
		{
			base.Awake();
		
			_listView = GetComponent<ListView>();

			for (var i = 0; i < 10; i++)
			{
				_listView.Add("Huj");
			}
		}
	}
}
