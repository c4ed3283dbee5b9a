using System.Collections.Generic;
using Assets.Brabedex.Scripts.Hierarchy;
using UnityEngine;

namespace Brabedex.Scripts.SyncImport.Data
{
	/// <summary>
	/// A layer of a synced design document; Id stays the same from one sync to the next.
	/// </summary>
	public interface ISyncNode
	{
		string Id { get; }
		string Name { get; }
		IEnumerable<ISyncNode> Children { get; }
		Vector2? Size { get; }
		bool HasGraphics { get; }
		bool IsVisible { get; }
		Color? Color { get; }
		ItemType GetMatchingType();
	}
}
