// Stand-in for the Unity engine: the built-in components and assets the game reads back (no rendering, physics simulation or sound output).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial;
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
		internal override void CloneState() { ownMaterial = ownMaterial == null ? null : ownMaterial.Copy(); }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour { }

	public class PolygonCollider2D : Collider2D { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public class Texture : Object { }

	// A named blank placeholder for the art.
	public class Texture2D : Texture
	{
		/// <summary>
		/// The width and height are ignored here, unlike Unity, where they give the texture its
		/// size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	// A named silent placeholder for a sound.
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after Play until Pause or Stop, and time never advances, unlike
		/// Unity, where playback moves on and a clip that is not looping stops at its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
	}

	// Keeps the parameters and the state asked for; the animation itself is the renderer's.
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public string currentState;
		public bool isPlayingBack;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public void Play(string stateName) { currentState = stateName; }
		/// <summary>
		/// The state switches at once and transitionDuration is ignored, unlike Unity, which blends
		/// into it over that time.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { currentState = stateName; }
		public void StartPlayback() { isPlayingBack = true; }
		public void StopPlayback() { isPlayingBack = false; }
		internal override void CloneState() { parameters = new Dictionary<string, object>(parameters); }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		internal Material Copy() { return new Material { colors = new Dictionary<string, Color>(colors), name = name }; }
	}

	// An orthographic camera.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (position.y - 0.5f) * 2 * orthographicSize, c.z + position.z);
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
