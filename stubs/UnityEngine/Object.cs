// Stand-in for the Unity engine, not the engine: objects, components and scripts, written from the
// game's calls alone. Loop.cs runs them frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public Object()
		{
			Loop.all.Add(this);
		}

		static bool Dead(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return (object)a == b || Dead(a) && Dead(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !Dead(o);
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Loop.destroys.Add((obj, Loop.time + t));
		}

		/// <summary>
		/// A component passed here fails the cast, unlike Unity, which keeps the component's game
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		/// <summary>
		/// Copies a game object with its children and components into the scene; fields that point at
		/// parts of the original point at their copies.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			// Only game objects can be copied here: a component passed as the original becomes
			// null and Copy fails on it, unlike Unity, which also instantiates components.
			GameObject copy = Copy(original as GameObject, null, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value is Object[] array)
						{
							value = array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++)
							{
								array[i] = (Object)CopyOf(array[i], map);
							}
						}
						f.SetValue(c, CopyOf(value, map));
					}
				}
			}
			return copy as T;
		}

		static object CopyOf(object value, Dictionary<Object, Object> map)
		{
			return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Skip(1))
			{
				var c2 = (Component)c.MemberwiseClone();
				if (c2 is MonoBehaviour b)
				{
					b.awoken = b.started = false;
				}
				Loop.all.Add(c2);
				copy.components.Add(c2);
				map[c] = c2;
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes in this stub; unlike Unity, no OnEnable or OnDisable is
			// called.
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Frame here, while Unity calls it at once on an active
			// object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Calls the method of that name on each enabled script of this object, as the host does for
		/// mouse hits, contacts and UI clicks.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				if (b.enabled)
				{
					b.Call(methodName, value == null ? new object[0] : new[] { value });
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Loop.Resume(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Call(methodName));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Loop.routines.Add(new Loop.Routine { owner = this, method = methodName, at = Loop.time + time, repeat = repeatRate });
		}

		/// <summary>
		/// Calls a message by name, private ones too; what it throws goes to the log, as in Unity.
		/// </summary>
		internal object Call(string methodName, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return m?.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
				return null;
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// A child's position follows its parent's.
		/// </summary>
		public Vector3 position
		{
			// The parent's rotation and scale are ignored here, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// The game is 2D: only the turn about z is kept.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.AboutZ(zAngle);
		}
	}
}
