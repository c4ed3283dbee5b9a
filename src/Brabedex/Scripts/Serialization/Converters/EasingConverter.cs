/*
 * Writes an easing that has a preset as just the preset's name, and any other easing in the normal
 * reflected field-by-field form. Reading mirrors this by the kind of JSON value it finds.
 */
using System;
using Assets.Brabedex.Scripts.Easing;
using FullSerializer;
using FullSerializer.Internal;

namespace Brabedex.Scripts.Serialization.Converters
{
	public class EasingConverter : fsReflectedConverter
	{
		public override bool CanProcess(Type type)
		{
			return type == typeof(EasingData);
		}

		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			EasingData easingData = (EasingData) instance;

			if (easingData.Preset != null)
			{
				// The preset's enum name is the whole JSON value and no fields are written;
				// TryDeserialize spots this form by IsString.
				serialized = new fsData(easingData.Preset.Value.ToString());
				return fsResult.Success;
			}
			else
			{
				return base.TrySerialize(instance, out serialized, storageType);
			}
		}

		public override fsResult TryDeserialize(fsData data, ref Object instance, Type storageType)
		{
			if (data.IsString)
			{
				// An unknown name is a failure of this value, not an exception.
				if (!Enum.TryParse(data.AsString, out EasingPreset preset))
					return fsResult.Fail("Unknown easing preset " + data.AsString);
                // The easing object comes from Easings.GetEasing for the parsed preset rather than
                // being built from stored fields.
                instance = Easings.GetEasing(preset);
				return fsResult.Success;
			}
			else
			{
				return base.TryDeserialize(data, ref instance, storageType);
			}

		}
	}
}
