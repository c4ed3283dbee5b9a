// Stand-in for Unity's UI mesh building: Material, Mesh, UIVertex, CanvasRenderer (draws nothing), VertexHelper and
// CanvasUpdate. A filled mesh keeps the vertices' positions and colours and the triangles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public struct UIVertex
	{
		public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255) };

		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}

	public class CanvasRenderer : Component
	{
		public void SetMaterial(Material material, Texture texture)
		{
		}

		public void SetMesh(Mesh mesh)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public enum CanvasUpdate
	{
		Prelayout,
		Layout,
		PostLayout,
		PreRender,
		LatePreRender
	}

	public class VertexHelper : IDisposable
	{
		private readonly List<UIVertex> _vertices = new List<UIVertex>();
		private readonly List<int> _indices = new List<int>();

		public int currentVertCount => _vertices.Count;

		public void AddVert(UIVertex v) => _vertices.Add(v);

		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			_indices.Add(idx0);
			_indices.Add(idx1);
			_indices.Add(idx2);
		}

		/// <summary>
		/// Every vertex in the array is added, where Unity's adds only the first four and throws on
		/// fewer. The two triangles are the same as Unity's.
		/// </summary>
		public void AddUIVertexQuad(UIVertex[] verts)
		{
			var start = currentVertCount;
			foreach (var v in verts)
				AddVert(v);
			AddTriangle(start, start + 1, start + 2);
			AddTriangle(start + 2, start + 3, start);
		}

		public void FillMesh(Mesh mesh)
		{
			mesh.vertices = _vertices.Select(v => v.position).ToArray();
			mesh.colors32 = _vertices.Select(v => v.color).ToArray();
			mesh.triangles = _indices.ToArray();
		}

		public void Dispose()
		{
			_vertices.Clear();
			_indices.Clear();
		}
	}
}
