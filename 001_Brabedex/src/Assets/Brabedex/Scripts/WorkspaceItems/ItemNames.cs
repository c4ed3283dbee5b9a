using System.Linq;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// The item names used inside one item (an artboard).
	/// </summary>
	public class ItemNames
	{
		private readonly ItemBase _owner;

		public ItemNames(ItemBase owner)
		{
			_owner = owner;
		}

		public bool Contains(string name)
		{
			return _owner.Skip(1).Any(i => i.ItemName == name);
		}

		/// <summary>
		/// The name itself when free, else the name with the first free number: "Text 2", "Text 3"...
		/// </summary>
		public string EnsureUniqueName(string name)
		{
			if (!Contains(name))
			{
				return name;
			}
			var number = 2;
			while (Contains(name + " " + number))
			{
				number++;
			}
			return name + " " + number;
		}
	}
}
