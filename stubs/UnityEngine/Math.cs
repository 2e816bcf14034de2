// Stand-in for the game engine, which no registry serves: the vectors, colours, rectangles and
// maths that the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }

		public float magnitude
		{
			get { return (float) Math.Sqrt(x * x + y * y); }
		}

		public Vector2 normalized
		{
			get { return magnitude > 1e-5f ? this * (1f / magnitude) : zero; }
		}

		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator *(Vector2 _a, float _d) { return new Vector2(_a.x * _d, _a.y * _d); }
		/// <summary>
		/// Compares exactly, field by field. Unity's Vector2 == treats vectors as equal when they
		/// differ by less than a small epsilon, so vectors that are nearly equal match there but
		/// not in this stub.
		/// </summary>
		public static bool operator ==(Vector2 _a, Vector2 _b) { return _a.x == _b.x && _a.y == _b.y; }
		public static bool operator !=(Vector2 _a, Vector2 _b) { return !(_a == _b); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public float magnitude
		{
			get { return (float) Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get { return magnitude > 1e-5f ? this * (1f / magnitude) : zero; }
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		/// <summary>
		/// The comparison is exact here too, unlike Unity's Vector3 ==, which treats vectors closer
		/// than about 1e-5 as equal.
		/// </summary>
		public static bool operator ==(Vector3 _a, Vector3 _b) { return _a.x == _b.x && _a.y == _b.y && _a.z == _b.z; }
		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity
		{
			get
			{
				Quaternion rotation = new Quaternion();
				rotation.w = 1;
				return rotation;
			}
		}
	}

	// Kept as the translation, rotation and scale it is made of; only editor drawing uses it.
	public struct Matrix4x4
	{
		private Vector3 m_Position;
		private Quaternion m_Rotation;
		private Vector3 m_Scale;

		public static Matrix4x4 identity
		{
			get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); }
		}

		public static Matrix4x4 TRS(Vector3 _position, Quaternion _rotation, Vector3 _scale)
		{
			Matrix4x4 matrix;
			matrix.m_Position = _position;
			matrix.m_Rotation = _rotation;
			matrix.m_Scale = _scale;
			return matrix;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float _r, float _g, float _b, float _a)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1f)
		{
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }

		public static Color Lerp(Color _a, Color _b, float _t)
		{
			return new Color(Mathf.Lerp(_a.r, _b.r, _t), Mathf.Lerp(_a.g, _b.g, _t), Mathf.Lerp(_a.b, _b.b, _t), Mathf.Lerp(_a.a, _b.a, _t));
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float _x, float _y, float _width, float _height)
		{
			x = _x;
			y = _y;
			width = _width;
			height = _height;
		}

		internal bool Contains(float _x, float _y)
		{
			return _x >= x && _x < x + width && _y >= y && _y < y + height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 _center, Vector3 _size)
		{
			center = _center;
			size = _size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		// The box of an object's scale around its position: what colliders and renderers cover here.
		internal static Bounds Of(Transform _transform)
		{
			Vector3 scale = _transform.lossyScale;
			return new Bounds(_transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
		}

		// Seen from the front: x and y only.
		internal bool Overlaps(Bounds _other)
		{
			return min.x < _other.max.x && _other.min.x < max.x && min.y < _other.max.y && _other.min.y < max.y;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }
		public static float Min(float _a, float _b) { return _a < _b ? _a : _b; }
		public static float Max(float _a, float _b) { return _a > _b ? _a : _b; }
		public static float Abs(float _f) { return Math.Abs(_f); }
		public static float Floor(float _f) { return (float) Math.Floor(_f); }
		public static int CeilToInt(float _f) { return (int) Math.Ceiling(_f); }
		public static float Clamp01(float _f) { return Min(Max(_f, 0f), 1f); }
	}

	public static class Random
	{
		private static System.Random s_Random = new System.Random();

		// The maximum is excluded.
		public static int Range(int _min, int _max)
		{
			return _max > _min ? s_Random.Next(_min, _max) : _min;
		}

		public static float Range(float _min, float _max)
		{
			// NextDouble stays below 1, so this stub never returns _max itself, while Unity's
			// float Range includes its maximum.
			return _min + (float) s_Random.NextDouble() * (_max - _min);
		}

		// A point spread evenly over the unit circle.
		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = s_Random.NextDouble() * 2 * Math.PI;
				double radius = Math.Sqrt(s_Random.NextDouble());
				return new Vector2((float) (Math.Cos(angle) * radius), (float) (Math.Sin(angle) * radius));
			}
		}
	}
}
