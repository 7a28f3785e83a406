// Stand-in for Unity's built-in components and assets, its UI, event, audio and ads namespaces.
// There is no renderer, sound or physics: each part keeps what it is given so that the player
// can show it, and CharacterController.Move moves its transform.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Camera : Behaviour { }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => bools [name] = value;
		public bool GetBool (string name) => bools.TryGetValue (name, out var value) && value;
		internal override Component Copy ()
		{
			var copy = (Animator)base.Copy ();
			copy.bools = new Dictionary<string, bool> (bools);
			return copy;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub isPlaying stays true once set, while in Unity it turns false when a
		/// non-looping clip ends.
		/// </summary>
		public void Play () => isPlaying = clip != null;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider
	{
		/// <summary>
		/// Moves with no collision and returns nothing, unlike Unity's Move, which stops at
		/// colliders and returns CollisionFlags.
		/// </summary>
		public void Move (Vector3 motion) => transform.position += motion;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class SplatPrototype
	{
		public Texture2D texture;
	}

	public class TerrainData : Object
	{
		public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData ();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Image image => GetComponent<Image> ();
	}

	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1;
		float current;
		/// <summary>Clamped to minValue..maxValue.</summary>
		public float value {
			get => current;
			set => current = System.Math.Clamp (value, minValue, maxValue);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		internal readonly Dictionary<string, float> values = new Dictionary<string, float> ();
		public bool SetFloat (string name, float value)
		{
			values [name] = value;
			// Always true here, unlike Unity, which returns false for a parameter the mixer does
			// not expose.
			return true;
		}
		public bool GetFloat (string name, out float value) => values.TryGetValue (name, out value);
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Unity's ads package; MainMenu imports its namespace and calls nothing in it.</summary>
	static class Advertisement { }
}
