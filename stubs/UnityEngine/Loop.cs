// Stand-in for the Unity engine, not the engine: a frame loop of fixed 1/60 s frames and the scene
// manager, for a host that builds the scenes and feeds input, mouse hits and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Loop
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string method;
			public double at, repeat;
		}

		/// <summary>
		/// Every object in the scene, in the order it was made.
		/// </summary>
		public static readonly List<Object> all = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
		public static int frames;

		public static double time
		{
			get { return frames * (double)Time.deltaTime; }
		}

		static bool Due(double at)
		{
			return at <= time + 1e-4;
		}

		static List<T> Live<T>() where T : Component
		{
			return all.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToList();
		}

		public static void Frame()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken))
			{
				b.awoken = true;
				b.Call("Awake");
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.awoken && !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (Rigidbody2D r in Live<Rigidbody2D>())
			{
				r.transform.position += (Vector3)r.velocity * Time.deltaTime;
				r.transform.Rotate(0, 0, r.angularVelocity * Time.deltaTime);
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.Call("Update");
				}
			}
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || r.method == null && !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (Due(r.at) && r.method != null)
				{
					r.at += r.repeat;
					r.owner.Call(r.method);
				}
				else if (Due(r.at))
				{
					routines.Remove(r);
					Resume(r.owner, r.steps);
				}
			}
			EndOfFrame();
			frames++;
			Input.keyDown = KeyCode.None;
			Input.mouseButtonDown = false;
		}

		/// <summary>
		/// Runs a coroutine to its next yield and sets when it goes on.
		/// </summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator steps)
		{
			try
			{
				if (!steps.MoveNext())
				{
					return;
				}
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return;
			}
			double wait = steps.Current is WaitForSeconds w ? w.seconds : Time.deltaTime;
			routines.Add(new Routine { owner = owner, steps = steps, at = time + wait });
		}

		/// <summary>
		/// Removes what is due to go, then loads the scene asked for, if any.
		/// </summary>
		public static void EndOfFrame()
		{
			foreach (var d in destroys.Where(d => Due(d.at)).ToList())
			{
				destroys.Remove(d);
				Remove(d.target);
			}
			if (SceneManager.pending != null)
			{
				foreach (GameObject o in all.OfType<GameObject>().Where(o => o.transform.parent == null && !o.kept).ToList())
				{
					Remove(o);
				}
				SceneManager.current = SceneManager.pending;
				SceneManager.pending = null;
				SceneManager.scenes[SceneManager.current]();
			}
		}

		static void Remove(Object o)
		{
			o.destroyed = true;
			all.Remove(o);
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList())
				{
					Remove(child.gameObject);
				}
				g.transform.parent = null;
				foreach (Component c in g.components.ToList())
				{
					Remove(c);
				}
			}
			else if (o is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		/// <summary>
		/// Takes an object and its children out of the scene, to be copied by Instantiate and never updated.
		/// </summary>
		public static void KeepAsPrefab(GameObject o)
		{
			all.Remove(o);
			all.RemoveAll(c => c is Component component && component.gameObject == o);
			foreach (Transform child in o.transform.children)
			{
				KeepAsPrefab(child.gameObject);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The host registers each scene's builder under the scene's name.
		/// </summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string current;
		internal static string pending;

		public static void LoadScene(string sceneName)
		{
			if (scenes.ContainsKey(sceneName))
			{
				pending = sceneName;
			}
			else
			{
				Debug.Log("Error: scene '" + sceneName + "' is not in the build, so it is not loaded.");
			}
		}
	}
}
