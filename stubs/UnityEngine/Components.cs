// Stand-in for the Unity engine, not the engine: the built-in components that the game's scripts use,
// with no physics engine, renderer or audio mixer behind them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Moved by the frame loop with unit inertia; contacts come from the host.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;

		public void AddTorque(float torque)
		{
			angularVelocity += torque * Time.deltaTime;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class SpringJoint2D : Behaviour
	{
		public Vector2 connectedAnchor;
	}

	public class LineRenderer : Component
	{
	}

	public class Material : Object
	{
		public int renderQueue;
	}

	public class SpriteRenderer : Component
	{
		Material own;

		public Material material
		{
			get { return own ??= new Material(); }
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.GetValueOrDefault(name);
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Stands in for the speaker: each clip played is a line on standard output.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} {1}", clip.name, volumeScale));
		}

		public void Play()
		{
			Console.WriteLine("music: " + clip.name);
		}

		public void Stop()
		{
		}
	}

	/// <summary>
	/// An orthographic camera on an 800 × 600 screen, 60 pixels a unit, centred on the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Loop.all.OfType<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - 400) / 60, (position.y - 300) / 60, position.z);
		}
	}
}
