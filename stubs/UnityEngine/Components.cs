// Stand-in for the Unity engine (not Unity's code): components that keep their state; nothing is heard, lit or drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class Light : Behaviour {
		public float range = 10f;
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Animator : Behaviour {
		// Made on first use, so that copies of a prefab do not share it
		Dictionary<string, bool> bools;

		public void SetBool (string name, bool value) {
			if (bools == null)
				bools = new Dictionary<string, bool> ();
			bools[name] = value;
		}

		public bool GetBool (string name) {
			return bools != null && bools.ContainsKey (name) && bools[name];
		}
	}

	// Plays one clip at a time
	public class Animation : Behaviour {
		string clip;

		public bool isPlaying { get { return clip != null; } }

		public bool Play (string animation) {
			clip = animation;
			return true;
		}

		public void Stop () {
			clip = null;
		}

		public bool IsPlaying (string name) {
			return clip == name;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	// Keeps only the main colour ("_Color")
	public class Material : Object {
		public Color color = Color.white;

		public void SetColor (string name, Color value) {
			if (name == "_Color")
				color = value;
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Texture2D : Object {
	}

	public class Camera : Behaviour {
		// The first enabled camera on an active object
		public static Camera main { get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (cam => cam.enabled); } }
	}

	public class RectTransform : Transform {
	}

	public enum FogMode {
		Linear = 1,
		Exponential,
		ExponentialSquared
	}

	public static class RenderSettings {
		public static float ambientIntensity = 1f;
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	// Draws nothing; color keeps what the last OnGUI set
	public static class GUI {
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture (Rect position, Texture2D image) {
		}
	}

	// A device: counts its calls
	public static class Handheld {
		public static int vibrations;

		public static void Vibrate () {
			vibrations++;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems {

	public interface IEventSystemHandler {
	}

	public class PointerEventData {
	}
}
