// Stand-in for the game engine, which no registry serves: the object model that the scripts call
// (objects, GameObjects, components, the transform hierarchy, Destroy and Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_Destroyed;

		public static implicit operator bool(Object _object)
		{
			return !ReferenceEquals(_object, null) && !_object.m_Destroyed;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object _a, Object _b)
		{
			if(!_a || !_b)
			{
				return !_a && !_b;
			}
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b)
		{
			return !(_a == _b);
		}

		public override string ToString()
		{
			// Gives the bare name. Unity's Object.ToString also appends the type in brackets.
			return name;
		}

		internal Object Copy()
		{
			return (Object) MemberwiseClone();
		}

		internal virtual void DestroyNow()
		{
			// This only sets the flag, so a destroyed component stays in its GameObject's list and
			// GetComponent can still return it. Unity removes a destroyed component from its
			// object.
			m_Destroyed = true;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object _object)
		{
			Application.s_ToDestroy.Add(_object);
		}

		public static void DestroyImmediate(Object _object)
		{
			_object.DestroyNow();
		}

		/// <summary>
		/// Clones the whole hierarchy of a GameObject; fields of the clone that pointed into the
		/// original point into the copy.
		/// </summary>
		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// The cast means this stub clones only from a GameObject, while Unity also clones from
			// a component. The clone keeps the original's name, where Unity appends "(Clone)".
			GameObject copy = ((GameObject) _original).CopyHierarchy(copies);
			foreach(Object clone in copies.Values)
			{
				for(Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = field.GetValue(clone) as Object;
						Object mapped;
						if(!ReferenceEquals(value, null) && copies.TryGetValue(value, out mapped))
						{
							field.SetValue(clone, mapped);
						}
					}
				}
			}
			copy.transform.position = _position;
			copy.transform.rotation = _rotation;
			return copy;
		}

		// Components on active objects of the scene.
		public static Object[] FindObjectsOfType(Type _type)
		{
			return Application.ActiveComponents(_type).ToArray();
		}

		public static Object FindObjectOfType(Type _type)
		{
			List<Component> found = Application.ActiveComponents(_type);
			return found.Count > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T) FindObjectOfType(typeof(T));
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public string tag = "Untagged";
		// A prefab is kept out of the scene: neither it nor its children are active there.
		public bool isPrefab;
		internal List<Component> m_Components = new List<Component>();
		private bool m_Active = true;

		public GameObject(string _name)
		{
			name = _name;
			transform = AddComponent<Transform>();
			Application.s_Objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return m_Active; }
		}

		public bool activeInHierarchy
		{
			get { return m_Active && !isPrefab && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool _value)
		{
			m_Active = _value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in m_Components)
			{
				if(component is T)
				{
					return (T) component;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_Components.Add(component);
			return component;
		}

		public static GameObject Find(string _name)
		{
			foreach(GameObject gameObject in Application.s_Objects)
			{
				// Matches on the name alone, while Unity's GameObject.Find also accepts a path of
				// names separated by slashes.
				if(gameObject.activeInHierarchy && gameObject.name == _name)
				{
					return gameObject;
				}
			}
			return null;
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			foreach(Component component in m_Components)
			{
				component.m_Destroyed = true;
			}
			foreach(Transform child in transform.m_Children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			transform.parent = null;
		}

		internal GameObject CopyHierarchy(Dictionary<Object, Object> _copies)
		{
			GameObject copy = (GameObject) Copy();
			_copies[this] = copy;
			copy.isPrefab = false;
			copy.m_Components = new List<Component>();
			foreach(Component component in m_Components)
			{
				Component clone = (Component) component.Copy();
				clone.gameObject = copy;
				copy.m_Components.Add(clone);
				_copies[component] = clone;
			}
			copy.transform = (Transform) _copies[transform];
			copy.transform.m_Children = new List<Transform>();
			foreach(Transform child in transform.m_Children)
			{
				copy.transform.m_Children.Add(child.gameObject.CopyHierarchy(_copies).transform);
			}
			Application.s_Objects.Add(copy);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		// This object first, then its active children, depth first.
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach(Transform child in transform.m_Children)
			{
				if(found == null && child.gameObject.activeInHierarchy)
				{
					found = child.GetComponentInChildren<T>();
				}
			}
			return found;
		}
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		// Offset from the parent's position, so that children follow their parent.
		private Vector3 m_LocalPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// The world position is only the parent's position plus the offset; the parent's
			// rotation and scale are ignored. Unity applies all three to the local position.
			get { return (object) m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
			set { m_LocalPosition = (object) m_Parent == null ? value : value - m_Parent.position; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 parentScale = (object) m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				return new Vector3(localScale.x * parentScale.x, localScale.y * parentScale.y, localScale.z * parentScale.z);
			}
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 worldPosition = position;
				if((object) m_Parent != null)
				{
					m_Parent.m_Children.Remove(this);
				}
				m_Parent = value;
				if((object) value != null)
				{
					value.m_Children.Add(this);
				}
				position = worldPosition;
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool m_Awoken;
		internal bool m_Started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator _routine)
		{
			Application.StartCoroutine(this, _routine);
		}

		public void StartCoroutine(string _methodName)
		{
			StartCoroutine((IEnumerator) Application.FindMessage(GetType(), _methodName).Invoke(this, null));
		}
	}

	public class WaitForSeconds
	{
		internal float m_Seconds;

		public WaitForSeconds(float _seconds)
		{
			m_Seconds = _seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
