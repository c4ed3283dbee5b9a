using System;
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
			return Contains(name) ? NumberedName(name, Contains) : name;
		}

		/// <summary>
		/// The name with the first number from 2 that is not taken.
		/// </summary>
		public static string NumberedName(string name, Func<string, bool> isTaken)
		{
			var number = 2;
			while (isTaken(name + " " + number))
			{
				number++;
			}
			return name + " " + number;
		}
	}
}
