// Stand-in for the Unity engine's scene objects (namespace UnityEngine): GameObject, components,
// behaviours, the orthographic camera, box raycasts, input and sound. It keeps only the rules that
// the game's scripts rely on; the frame loop itself is in UnityEngine.Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Clones a GameObject and its children into the scene; Awake and OnEnable run at once.</summary>
		public static Object Instantiate(Object original) { return Host.Instantiate((GameObject)original); }

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.Destroy((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		bool m_active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable runs here, unlike Unity, which calls them
		/// on the object's behaviours.
		/// </summary>
		public void SetActive(bool value) { m_active = value; }

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in m_components)
				if (component is T found)
					return found;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// No Awake or OnEnable runs for the new component here, unlike Unity, where AddComponent
		/// calls Awake at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.m_gameObject = this;
			m_components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return Host.FindWithTag(tag); }
		public static GameObject FindWithTag(string tag) { return Host.FindWithTag(tag); }

		/// <summary>A copy with copies of every component's field values, and of every child.</summary>
		internal GameObject Clone(Transform parent)
		{
			var copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.m_active = m_active;
			Transform from = transform, to = copy.transform;
			to.parent = parent;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			for (int i = 1; i < m_components.Count; ++i)
			{
				// MemberwiseClone is shallow, so a copied component's references to objects in the
				// hierarchy still point at the originals, unlike Unity's Instantiate, which remaps
				// them to the copies.
				Component component = m_components[i].Copy();
				component.m_gameObject = copy;
				copy.m_components.Add(component);
			}
			foreach (Transform child in from.m_children.ToArray())
				child.gameObject.Clone(to);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	/// <summary>Position and scale through the parents; no rotation.</summary>
	public class Transform : Component
	{
		Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_parent; }
			// Keeps localPosition, so the world position shifts with the new parent, unlike
			// Unity's parent setter, which keeps the world position.
			set
			{
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
			}
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
			set
			{
				if (m_parent == null) { localPosition = value; return; }
				Vector3 offset = value - m_parent.position, scale = m_parent.lossyScale;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		public Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this); }
		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play() { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip sound)
		{
			if (!mute && sound != null)
				Console.WriteLine("[sound] " + sound.name);
		}
	}

	/// <summary>
	/// An orthographic camera looking along +z; a tk2dCamera on the same object zooms it.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main { get { return Host.MainCamera(); } }

		/// <summary>Half the height and half the width of the view, in world units.</summary>
		Vector2 HalfView
		{
			get
			{
				var zoom = GetComponent<tk2dCamera>();
				float half = orthographicSize / (zoom == null ? 1f : zoom.ZoomFactor);
				return new Vector2(half * Screen.width / Screen.height, half);
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x * 2f / Screen.width - 1f) * half.x,
			                   eye.y + (position.y * 2f / Screen.height - 1f) * half.y, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector2 half = HalfView;
			Vector3 eye = transform.position;
			return new Vector3(((position.x - eye.x) / half.x + 1f) * Screen.width / 2f,
			                   ((position.y - eye.y) / half.y + 1f) * Screen.height / 2f, position.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		/// <summary>
		/// The nearest enabled BoxCollider, a unit box scaled by its object's world scale, on an
		/// active object whose layer is in the mask.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject obj in Host.Objects)
			{
				var box = obj.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !obj.activeInHierarchy || (layerMask & (1 << obj.layer)) == 0)
					continue;
				Vector3 center = obj.transform.position, size = obj.transform.lossyScale;
				// Starting enter at 0 counts a box that holds the origin as hit at distance 0,
				// unlike Unity, which ignores colliders that a ray starts inside.
				float enter = 0f, exit = maxDistance;
				if (Slab(origin.x, direction.x, center.x, size.x, ref enter, ref exit)
				    && Slab(origin.y, direction.y, center.y, size.y, ref enter, ref exit)
				    && Slab(origin.z, direction.z, center.z, size.z, ref enter, ref exit)
				    && enter < nearest)
				{
					nearest = enter;
					hitInfo.transform = obj.transform;
				}
			}
			return hitInfo.transform != null;
		}

		/// <summary>Narrows [enter, exit] to where the ray is inside the box along one axis.</summary>
		static bool Slab(float origin, float direction, float center, float size, ref float enter, ref float exit)
		{
			float min = center - Math.Abs(size) / 2f, max = center + Math.Abs(size) / 2f;
			if (direction == 0f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	/// <summary>Input for the current frame, as the host set it for this frame.</summary>
	public static class Input
	{
		internal static Vector3 s_mousePosition;
		internal static bool s_held, s_down, s_up;
		internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_mousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static int touchCount { get { return s_held ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			// The index is ignored and the mouse position is returned for any value, unlike Unity,
			// which throws for an index out of range.
			return new Touch { position = new Vector2(s_mousePosition.x, s_mousePosition.y) };
		}
	}
}
