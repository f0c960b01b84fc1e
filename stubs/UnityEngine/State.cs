// Stand-in for the Unity engine (UnityEngine): plain state holders for what Unity would draw or
// play (textures, materials, renderers, GUI elements, camera, audio, particles). Nothing is drawn
// or heard; the host reads their state to show what is on the screen.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : default;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
	}

	public class AudioClip : Object {
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, maxDistance = 500f;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren) => isPlaying = true;
		public void Stop(bool withChildren) => isPlaying = false;
	}
}
