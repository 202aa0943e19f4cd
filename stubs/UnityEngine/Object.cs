// Stand-in for the Unity engine's objects (Object, GameObject, Component, MonoBehaviour, Transform):
// only what the game's scripts call. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }

		// Looks through every object in the scene, active or not.
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.roots.ToArray().SelectMany(root => root.GetComponentsInChildren<T>()).ToArray();
		}

		// Copies a GameObject with its children and components; the copy's references to objects
		// inside the original point at their copies.
		public static Object Instantiate(Object original)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = ((GameObject)original).Copy(null, copies);
			foreach (Component c in copies.Values.OfType<Component>().ToArray())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object value && copies.TryGetValue(value, out object mapped))
							f.SetValue(c, mapped);
			foreach (Component c in copy.GetComponentsInChildren<Component>())
				Host.Call(c, "Awake");
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = (GameObject)Instantiate(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool active = true;
		public int layer;
		public Transform transform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			roots.Add(this);
			transform = AddComponent<Transform>();
		}

		// Follows a "/A/B/C" path from the scene's roots, active or not.
		public static GameObject Find(string path)
		{
			IEnumerable<Transform> level = roots.Select(root => root.transform);
			GameObject found = null;
			foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				found = level.FirstOrDefault(t => t.name == part)?.gameObject;
				if (found == null)
					return null;
				level = found.transform.children;
			}
			return found;
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Host.Call(c, methodName, value);
		}

		internal GameObject Copy(Transform parent, Dictionary<object, object> copies)
		{
			GameObject go = new GameObject(name) { layer = layer, active = active };
			copies[this] = go;
			copies[transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				Component copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				copies[c] = copy;
			}
			foreach (Transform child in transform)
				child.gameObject.Copy(go.transform, copies);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void Invoke(string methodName, float time) { Host.invokes.Add((this, Host.clock + time, methodName)); }

		// Runs to its first yield now, then one step a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Host.coroutines.Add((this, routine));
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				else GameObject.roots.Remove(gameObject);
				mParent = value;
				if (value != null) value.children.Add(this);
				else GameObject.roots.Add(gameObject);
			}
		}

		// Positions add up along the parents; rotations and scales are not composed.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
