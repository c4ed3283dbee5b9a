// Stand-in for Unity's Rect (x, y, width, height with derived edges) and Bounds (an axis-aligned box).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y)
		{
		}

		public static Rect zero => new Rect(0, 0, 0, 0);

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) =>
			new Rect(xmin, ymin, xmax - xmin, ymax - ymin);

		public float x { get => _x; set => _x = value; }
		public float y { get => _y; set => _y = value; }
		public float width { get => _width; set => _width = value; }
		public float height { get => _height; set => _height = value; }

		public Vector2 position => new Vector2(_x, _y);

		public Vector2 size => new Vector2(_width, _height);

		public Vector2 center => new Vector2(_x + _width / 2f, _y + _height / 2f);

		/// <summary>
		/// The edges are read-only here, whereas in Unity setting xMin, yMin, xMax or yMax moves
		/// that edge while the opposite one stays put.
		/// </summary>
		public float xMin => _x;
		public float yMin => _y;
		public float xMax => _x + _width;
		public float yMax => _y + _height;

		public Vector2 min => new Vector2(xMin, yMin);

		public Vector2 max => new Vector2(xMax, yMax);

		public bool Contains(Vector2 point) =>
			point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

		public static bool operator ==(Rect a, Rect b) =>
			a._x == b._x && a._y == b._y && a._width == b._width && a._height == b._height;

		public static bool operator !=(Rect a, Rect b) => !(a == b);

		public bool Equals(Rect other) =>
			_x.Equals(other._x) && _y.Equals(other._y) && _width.Equals(other._width) && _height.Equals(other._height);

		public override bool Equals(object other) => other is Rect r && Equals(r);

		public override int GetHashCode() =>
			_x.GetHashCode() ^ (_width.GetHashCode() << 2) ^ (_y.GetHashCode() >> 2) ^ (_height.GetHashCode() >> 1);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture,
			"(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", _x, _y, _width, _height);
	}

	public struct Bounds : IEquatable<Bounds>
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size
		{
			get => extents * 2f;
			set => extents = value * 0.5f;
		}

		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public bool Equals(Bounds other) => center.Equals(other.center) && extents.Equals(other.extents);
		public override bool Equals(object other) => other is Bounds b && Equals(b);
		public override int GetHashCode() => center.GetHashCode() ^ (extents.GetHashCode() << 2);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", center, extents);
	}
}
