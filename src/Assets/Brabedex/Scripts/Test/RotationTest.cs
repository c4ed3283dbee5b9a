/*
 * Rotates this object by 90 degrees about its Z axis each time the Up Arrow key goes down.
 */
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Test
{
	public class RotationTest : BehaviourBase
	{
		public void Update()
		{
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				transform.Rotate(0, 0, 90);
			}
		}
	}
}
