// Stands in for the Unity engine: renderers, sounds, GUI, the camera and colliders.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) => Engine.gui.Add((image.name, position, null));
		public static void Label(Rect position, string text) => Engine.gui.Add((null, position, text));
	}

	/// <summary>
	/// Looks straight down on the road: x runs across the screen, z up it.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 50;

		public static Camera mainCamera => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float scale = Screen.height / (2 * orthographicSize);
			Vector3 offset = position - transform.position;
			return new Vector3(Screen.width / 2f + offset.x * scale, Screen.height / 2f + offset.z * scale, -offset.y);
		}
	}

	/// <summary>
	/// A box of the given size, centred on its transform.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	public class CharacterController : Collider
	{
		// The road is the ground: nothing sinks below y 0.
		public void Move(Vector3 motion)
		{
			Vector3 position = transform.position + motion;
			position.y = Math.Max(position.y, 0);
			transform.position = position;
		}
	}
}
