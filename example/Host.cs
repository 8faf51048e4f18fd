// The example host's part of the engine: loads the menu, runs frames of 1/60 s and takes the player's commands
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public const float FrameTime = 1f / 60f;

	public static void Start () {
		Engine.Reset ();
		Scenes.Register ();
		Engine.LoadScene ("Menu");
	}

	// click METHOD [ARG], look PITCH YAW, trigger, wait SECONDS; each runs at least one frame
	public static string Do (string command) {
		string[] words = command.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (words.Length > 0 ? words[0] : "") {
		case "click":
			Click (words[1], words.Length > 2 ? words[2] : null);
			break;
		case "look":
			Camera.main.transform.parent.rotation = Quaternion.Euler (new Vector3 (Number (words[1]), Number (words[2]), 0f));
			break;
		case "trigger":
			GvrViewer.Instance.Triggered = true;
			break;
		case "wait":
			frames = Math.Max (1, (int)Math.Round (Number (words[1]) / FrameTime));
			break;
		}
		for (int i = 0; i < frames && !Engine.quit; i++) {
			Engine.Frame (FrameTime);
			GvrViewer.Instance.Triggered = false;
		}
		return Screen ();
	}

	static float Number (string word) {
		return float.Parse (word, System.Globalization.CultureInfo.InvariantCulture);
	}

	// What a UI button or toggle does: calls the public method on the active scripts that have it
	static void Click (string method, string arg) {
		foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()) {
			MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance);
			if (info == null)
				continue;
			ParameterInfo[] parameters = info.GetParameters ();
			try {
				info.Invoke (script, parameters.Length == 0 ? null : new[] { Convert.ChangeType (arg, parameters[0].ParameterType) });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}
	}

	// One line in place of the screen
	public static string Screen () {
		string line = string.Format ("{0:F2}s {1}", Time.time, Engine.sceneName);
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ().Where (text => text.text != ""))
			line += " | " + text.text.Trim ();
		GameObject player = GameObject.Find ("Player");
		if (Engine.sceneName != "VirtuelZombieSlayer" || player == null)
			return line;
		line += " | player " + player.transform.position + " bullets " + playerScript.currentBullets + "/" + playerScript.bulletsPerMag + " | zombies";
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject> ().Where (go => go.name == "zombie" || go.name == "monster"))
			line += (go.name == "monster" ? " monster " : " ") + go.transform.position + (Dead (go) ? " dead" : "");
		return line;
	}

	static bool Dead (GameObject go) {
		return go.name == "zombie" ? go.GetComponent<Animation> ().IsPlaying ("back_fall") : go.GetComponent<Animator> ().GetBool ("dying");
	}
}
