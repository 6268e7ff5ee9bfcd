// Stand-ins for Unity's built-in components and assets. Physics, sound and rendering are not
// rebuilt: these keep the plain state that the scripts set and read.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The camera of the first live object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = Host.objects.Find(o => o.live && !o.destroyed && o.tag == "MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float drag;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider
	{
		public float rpm, motorTorque, steerAngle;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	/// <summary>A collision as reported to the object whose collider is <c>own</c>.</summary>
	public class Collision
	{
		public GameObject gameObject { get; }
		public ContactPoint[] contacts { get; }
		internal Collision(Collider other, Collider own)
		{
			gameObject = other.gameObject;
			contacts = new[] { new ContactPoint { thisCollider = own } };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f, pitch = 1f;
		/// <summary>Playing needs a clip, as in Unity.</summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>Gizmos are drawn only in the editor, so outside it these draw nothing.</summary>
	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
