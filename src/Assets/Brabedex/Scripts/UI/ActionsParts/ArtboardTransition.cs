using Assets.Brabedex.Scripts.UI.ActionsParts.Transitions;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.UI.ActionsParts
{
	/// <summary>
	/// Going from the source item's artboard to another artboard of the same symbol.
	/// </summary>
	public class ArtboardTransition : ItemActionBase
	{
		public Artboard Target { get; }
		public PropertyTransition Transition { get; set; }

		public ArtboardTransition(ItemBase source, Artboard target, PropertyTransition transition = null) : base(source)
		{
			Target = target;
			Transition = transition ?? new PropertyTransition();
		}

		/// <summary>
		/// The target must be another artboard beside the source's own.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				if (!base.IsValid || !Target.IsAlive)
				{
					return false;
				}
				var artboard = Source.ParentArtboard;
				return artboard != null && artboard != Target && artboard.Parent != null && artboard.Parent == Target.Parent;
			}
		}
	}
}
