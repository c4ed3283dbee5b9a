/*
 * Loads a Roboto font from Resources in Awake and assigns it to the Panel/CustomText label,
 * leaving the Panel/Text label with its own font.
 */
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.Test
{
	public class FontTest : BehaviourBase
	{
		private Text _text;
		private Text _customText;
		
		protected override void Awake()
		{
			base.Awake();
			
			_text = this.GetComponent<Text>("Panel/Text");
			_customText = this.GetComponent<Text>("Panel/CustomText");

			var font = Resources.Load<Font>("Fonts/roboto/Roboto-Regular");

			_customText.font = font;
		}
	}
}
