// Stand-in for the Unity engine (not Unity's code): objects, components, the hierarchy and the scripts' base class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a GameObject can be copied here; Unity also clones a component along with its
		/// object.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject copy = ((GameObject)original).Copy (null);
			Engine.Awake (copy);
			return copy;
		}

		/// <summary>
		/// Unity removes the object after the current frame's updates and also accepts a component.
		/// This stub casts to GameObject and removes a zero-delay object at once.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) {
			GameObject go = (GameObject)obj;
			if (t > 0f)
				Engine.Later (t, go, () => Destroy (go));
			else
				go.Remove ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.objects.Where (go => go.activeInHierarchy)
				.SelectMany (go => new Object[] { go }.Concat (go.components)).OfType<T> ().ToArray ();
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored: nothing required is added here, while Unity adds the named
		/// component along with the script.
		/// </summary>
		public RequireComponent (Type type) {
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Add (this);
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// Only the flag changes; Unity would also send OnEnable or OnDisable to the scripts.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Unity calls a new script's Awake during AddComponent; this stub leaves Awake to a scene
		/// load or Instantiate.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : class {
			return components.OfType<T> ().ToArray ();
		}

		// A full copy with components and children, for Instantiate
		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name + "(Clone)");
			copy.active = active;
			copy.layer = layer;
			copy.transform.SetParent (parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components.Skip (1))
				copy.components.Add (component.CopyFor (copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		internal void Remove () {
			destroyed = true;
			Engine.objects.Remove (this);
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Remove ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () where T : class {
			return gameObject.GetComponents<T> ();
		}

		internal Component CopyFor (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get; private set; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * new Vector3 (0f, 0f, 1f); } }

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parent != null)
				parent.children.Remove (this);
			parent = newParent;
			if (parent != null)
				parent.children.Add (this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault (child => child.name == name);
		}

		// Turns the forward axis toward a point, keeping the world's up
		public void LookAt (Vector3 target) {
			Vector3 d = target - position;
			if (d.magnitude < 1e-5f)
				return;
			float yaw = (float)(Math.Atan2 (d.x, d.z) * 180.0 / Math.PI);
			float pitch = (float)(-Math.Asin (d.y / d.magnitude) * 180.0 / Math.PI);
			rotation = Quaternion.Euler (new Vector3 (pitch, yaw, 0f));
		}

		// Moves along the object's own axes
		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Engine.Run (this, routine);
		}

		// A method found by name; a void one is simply called
		public Coroutine StartCoroutine (string methodName) {
			object result = Engine.Call (this, methodName);
			return result is IEnumerator ? StartCoroutine ((IEnumerator)result) : null;
		}

		public void Invoke (string methodName, float time) {
			Engine.Later (time, gameObject, () => Engine.Call (this, methodName));
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float wakeTime;
		internal int wakeFrame;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
