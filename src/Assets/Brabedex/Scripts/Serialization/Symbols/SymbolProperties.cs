using System;
using Assets.Brabedex.Scripts.Constants;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Serialization.Symbols
{
	/// <summary>
	/// What every artboard of a symbol shares.
	/// </summary>
	[Serializable]
	public class SymbolProperties
	{
		public Vector2 ArtboardSize = WorkspaceConstants.DefaultSymbolSize;
		public Vector2 ArtboardChildrenOffset;
	}
}
