using System;
using System.Linq;
using UnityEngine;

// Starts the example host at the menu with the default settings; tests drive it as a player would
public class Play {

	public Play () {
		menuNavigatorScript.GameStatus = 1;
		menuNavigatorScript.FadeStatus = false;
		menuNavigatorScript.gameController = 1;
		menuNavigatorScript.difficulty = 2;
		menuNavigatorScript.ShowFps = false;
		menuNavigatorScript.AmmoCounter = true;
		menuNavigatorScript.Vibration = true;
		Host.Start ();
	}

	protected static string Do (string command) {
		return Host.Do (command);
	}

	protected static T Find<T> (string name) where T : class {
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static GameObject[] All (string name) {
		return UnityEngine.Object.FindObjectsOfType<GameObject> ().Where (go => go.name == name).ToArray ();
	}

	protected static GameObject[] LivingZombies () {
		return All ("zombie").Where (z => z.GetComponent<Collider> ().enabled).ToArray ();
	}

	// From the menu into the level, 1 s after it has loaded
	protected static void EnterLevel () {
		Do ("click startGame");
		Do ("wait 6");
	}

	// Turns the head toward a point, never down to the feet, where looking toggles walking
	protected static string LookAt (Vector3 target) {
		Vector3 d = target - Camera.main.transform.position;
		double pitch = Math.Min (59, -Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * 180 / Math.PI);
		double yaw = Math.Atan2 (d.x, d.z) * 180 / Math.PI;
		return Do (FormattableString.Invariant ($"look {pitch} {yaw}"));
	}

	// Whether a bullet at t could hit the monster: t is near it or behind it
	protected static bool Behind (GameObject t, GameObject monster) {
		Vector3 me = Camera.main.transform.position, toT = t.transform.position - me, toMonster = monster.transform.position - me;
		return Vector3.Dot (toT.normalized, toMonster.normalized) > 0.98f && toT.magnitude > toMonster.magnitude - 3f;
	}

	// Aims at the nearest living zombie (or the monster) within 20 and pulls the trigger, every 0.3 s until done
	// (or 300 s have gone); sparing the monster, it spares the zombies near it or behind it
	protected static void Fight (Func<bool> done, bool monsterToo) {
		for (float end = Time.time + 300f; !done () && Time.time < end;) {
			Vector3 me = Camera.main.transform.position;
			GameObject monster = GameObject.Find ("monster");
			GameObject target = LivingZombies ().Concat (monsterToo ? All ("monster") : new GameObject[0])
				.Where (t => Vector3.Distance (t.transform.position, me) < 20f)
				.Where (t => monsterToo || monster == null || !Behind (t, monster))
				.OrderBy (t => Vector3.Distance (t.transform.position, me)).FirstOrDefault ();
			if (target != null) {
				LookAt (target.transform.position);
				Do ("trigger");
			}
			Do ("wait 0.3");
		}
	}

	protected static void Fight (float seconds) {
		float end = Time.time + seconds;
		Fight (() => Time.time >= end, false);
	}

	// At difficulty 1: the boss comes after 120 s
	protected static void KillBoss () {
		Do ("click changeGameDifficulty 1");
		EnterLevel ();
		Fight (() => GameObject.Find ("monster") != null && Find<Animator> ("monster").GetBool ("dying"), true);
	}
}
