/*
 * Builds one EasingData per EasingPreset value when the class first loads and returns that same
 * instance for each request.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Brabedex.Scripts.Easing
{
	public static class Easings
	{
		private static readonly Dictionary<EasingPreset, EasingData> Presets = Enum.GetValues(typeof(EasingPreset))
			.Cast<EasingPreset>().ToDictionary(p => p, p => new EasingData {Preset = p});

		/// <summary>
		/// The one shared easing of the preset.
		/// </summary>
		public static EasingData GetEasing(EasingPreset preset)
		{
			// Every enum value has an entry, so only a value cast from outside the enum throws
			// here.
			return Presets[preset];
		}
	}
}
