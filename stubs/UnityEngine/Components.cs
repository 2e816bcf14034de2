// Stand-in for the game engine, which no registry serves: the assets and built-in components that
// the scripts call. Nothing is rendered or animated; colliders and renderers cover a box of the
// object's scale around its position.

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int _width, int _height)
		{
			width = _width;
			height = _height;
		}
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Behaviour
	{
		public string sortingLayerName = "Default";

		public Bounds bounds
		{
			get { return Bounds.Of(transform); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
		public Color color = Color.white;
	}

	// Walks straight to its destination at its speed; there is no mesh to path over.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		private Vector3 m_Destination;
		private bool m_HasDestination;

		public bool SetDestination(Vector3 _target)
		{
			m_Destination = _target;
			m_HasDestination = true;
			return true;
		}

		void Update()
		{
			velocity = Vector3.zero;
			if(!m_HasDestination)
			{
				return;
			}
			Vector3 toTarget = m_Destination - transform.position;
			if(toTarget.magnitude <= speed * Time.deltaTime)
			{
				transform.position = m_Destination;
				m_HasDestination = false;
				return;
			}
			velocity = toTarget.normalized * speed;
			transform.position += velocity * Time.deltaTime;
		}
	}

	// No animation is played here.
	public class Animator : Behaviour
	{
		public void SetFloat(string _name, float _value)
		{
		}
	}

	// Orthographic: the screen's height spans twice orthographicSize world units.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The first active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach(Component camera in Application.ActiveComponents(typeof(Camera)))
				{
					if(camera.tag == "MainCamera")
					{
						return (Camera) camera;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 _position)
		{
			float unitsPerPixel = 2f * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (_position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (_position.y - Screen.height / 2f) * unitsPerPixel, centre.z + _position.z);
		}
	}

	// Editor drawing: nothing to do at run time.
	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;

		public static void DrawWireCube(Vector3 _center, Vector3 _size)
		{
		}
	}
}
