using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.UI.ActionsParts.Transitions;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Telriren.UnityUtils.Extensions;
using Brabedex.Scripts.Serialization;
using Brabedex.Scripts.Serialization.Items;

namespace Assets.Brabedex.Scripts.Serialization.Items
{
	/// <summary>
	/// A transition of an item as kept in documents: its target artboard by name and how it plays.
	/// </summary>
	public class TransitionData
	{
		public ArtboardReference Target;
		public PropertyTransition Transition;

		public TransitionData()
		{
		}

		public TransitionData(ArtboardTransition transition)
		{
			Target = new ArtboardReference(transition.Target);
			Transition = transition.Transition;
		}

		/// <summary>
		/// Leads to the artboard of that name pasted along with the item, else to the symbol's
		/// one; the transition is left out when there is none.
		/// </summary>
		public void Restore(Symbol current, ItemBase item, DeserializationConfig config)
		{
			var name = Target.ArtboardName;
			Artboard target = config.DeserializedArtboards.TryGetValue(name) ?? current.GetArtboard(name);
			if (target != null)
			{
				new ArtboardTransition(item, target, Transition).Add();
			}
		}
	}
}
