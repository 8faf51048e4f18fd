// The example host's scenes and prefabs, built in code in place of Unity's scene files; art is blank placeholders
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes {

	// Build order: "Menu" is 0, "VirtuelZombieSlayer" 1
	public static void Register () {
		Engine.AddScene ("Menu", Menu);
		Engine.AddScene ("VirtuelZombieSlayer", Level);
		// AddPrefab runs each builder at once and keeps what it makes out of the live scene, so
		// these objects exist from registration on. The key is the path Resources.Load is given,
		// so it must match what scripts pass, spelling included.
		Engine.AddPrefab ("bullet", Bullet);
		Engine.AddPrefab ("zombie", Zombie);
		Engine.AddPrefab ("monster", Monster);
		Engine.AddPrefab ("BonceyBall", BouncyBall);
	}

	/// <summary>
	/// SetParent is told not to keep the world position, so x, y, z are local to the parent. With
	/// nothing turned, Gun at (0, 0, 0.2) under RightHand at (0.15, -0.2, 0.3) under Player at (0,
	/// 1.78, 0) sits at (0.15, 1.58, 0.5).
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the collider so a caller can go on to its gameObject, as PlayerCollision does.
	/// </summary>
	static T Sphere<T> (GameObject go, float radius) where T : Collider, new() {
		T collider = go.AddComponent<T> ();
		collider.radius = radius;
		return collider;
	}

	/// <summary>
	/// FindObjectsOfType and GameObject.Find skip an inactive label, so it stays off Host.Screen's
	/// line until a script activates it; an empty text is left off too.
	/// </summary>
	static GameObject Label (string name, GameObject parent, string text, bool active = true) {
		GameObject go = Make (name, parent);
		go.AddComponent<Text> ().text = text;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// The sources keep the order they are added in, and GetComponents returns them in that order.
	/// </summary>
	static void Sounds (GameObject go, int count) {
		for (int i = 0; i < count; i++)
			go.AddComponent<AudioSource> ();
	}

	static void Menu () {
		// RenderSettings is static and outlives a scene load, so the menu must turn off the fog
		// that Level turns on.
		RenderSettings.fog = false;
		GameObject room = Make ("Room");
		foreach (string part in new[] { "Ground", "Wall1", "Wall2", "Wall3", "Wall4", "Roof" })
			Make (part, room).AddComponent<Renderer> ();
		GameObject play = Make ("Play", null, 0f, 1.5f, 3f);
		Make ("Logo", play);
		Label ("GetReady", play, "Get ready", false);
		Label ("Lost", play, "You died", false);
		Label ("Won", play, "You escaped", false);
		Label ("Text", Make ("Panel", Make ("PlayButton", play)), "");
		Make ("Settings");
		Make ("Help");
		Make ("Credit");
		Make ("zombie1", null, -0.07f, -1.93f, 3f).AddComponent<Animation> ().Play ("walk");
		Make ("RoomLight", null, 0f, 4f, 0f).AddComponent<Light> ();
		GameObject player = Make ("Player", null, 0f, 1.78f, 0f);
		Sounds (player, 7);
		// In both scenes the camera is the player's child, so Host's look command, which turns
		// Camera.main's parent, turns the player.
		GameObject cam = Make ("Main Camera", player);
		cam.AddComponent<Camera> ();
		cam.AddComponent<menuBlackFading> ().blackTexture = new Texture2D ();
		Make ("WhiteFade").AddComponent<Image> ().gameObject.AddComponent<whiteFade> ();
		GameObject manager = Make ("MenuManager");
		// Host's click command calls public methods by name on active scripts, so clicks in the
		// menu reach this manager's methods.
		menuScript menu = manager.AddComponent<menuScript> ();
		menu.menuMaterial = new Material { name = "menuMaterial" };
		menu.blackMaterial = new Material { name = "blackMaterial" };
		menu.whiteMaterial = new Material { name = "whiteMaterial" };
		manager.AddComponent<menuNavigatorScript> ();
	}

	static void Level () {
		RenderSettings.fog = true;
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogStartDistance = 0f;
		RenderSettings.fogEndDistance = 20f;
		RenderSettings.ambientIntensity = 0.2f;
		// The prefab builder is called here outside AddPrefab, so this zombie joins the scene and
		// is awakened with it.
		Zombie ().transform.position = new Vector3 (-14f, 0.01f, -14f);

		// The player is the head: head tracking turns it, and the camera, hands and gun with it
		GameObject player = Make ("Player", null, 0f, 1.78f, 0f);
		player.AddComponent<Animator> ();
		player.AddComponent<AudioSource> ();
		Sphere<Collider> (player, 0.3f);
		playerScript script = player.AddComponent<playerScript> ();
		script.shootingSound = script.reloadingSound = script.pain1 = script.pain2 = script.dyingSound = script.dyingAmbient = new AudioClip ();
		player.AddComponent<autowalker> ();
		player.AddComponent<blackFading> ().blackTexture = new Texture2D ();
		GameObject gun = Make ("Gun", Make ("RightHand", player, 0.15f, -0.2f, 0.3f), 0f, 0f, 0.2f);
		Make ("SpawnPoint", gun, 0f, 0f, 0.3f);
		Make ("muzzleFlash", gun, 0f, 0f, 0.3f).AddComponent<ParticleSystem> ();
		Make ("Light", Make ("Flashlight", Make ("LeftHand", player, -0.15f, -0.2f, 0.3f))).AddComponent<Light> ();
		Make ("Body", player, 0f, -0.9f, 0f);
		Light playerLight = Make ("PlayerLight", player).AddComponent<Light> ();
		playerLight.range = 2f;
		playerLight.intensity = 2f;
		Make ("Main Camera", player).AddComponent<Camera> ();
		// Not a child of Player, so moving the player does not move it.
		Sphere<Collider> (Make ("PlayerCollision", null, 0f, 1.78f, 0f), 1f).gameObject.AddComponent<playerFollower> ();

		// The basement is 32 x 32 round the player; the door ahead, then the outdoors
		Make ("Basement");
		Sphere<Collider> (Make ("BasementCollision", null, -18.5f, 1.78f, 0f), 3f);
		Make ("Basment_outdoor");
		Make ("Outdoor");
		Sphere<Collider> (Make ("OutdoorCollision", null, 0f, 1.78f, 45f), 5f);
		GameObject door = Make ("Door", null, 0f, 1.78f, 18f);
		door.AddComponent<Door> ();
		Sphere<Collider> (door, 1f);
		Sphere<Collider> (Make ("DoorCollision", null, 0f, 1.78f, 17f), 1f);
		Sphere<Collider> (Make ("DoorTrigger", null, 0f, 1.78f, 21f), 1f);
		Sphere<Collider> (Make ("OutdoorTrigger", null, 0f, 1.78f, 33f), 1f);
		foreach (string audio in new[] { "Boss_Audio", "Basement_Audio", "Outdoor_Audio", "Wind" })
			Make (audio).AddComponent<AudioSource> ();
		foreach (string sun in new[] { "SunLight1", "SunLight2" })
			Make (sun, null, 0f, 7f, 100f).AddComponent<Light> ().enabled = false;
		Make ("GvrFPSCanvas");
		// ammoUI takes its Text in Awake, which LoadScene sends after the whole scene is built.
		// Its Update then writes current/total bullets, which Host.Screen prints.
		Label ("AmmoCounter", null, "").AddComponent<ammoUI> ();
		Label ("TextUI", null, "").AddComponent<textUI> ();
		Make ("WhiteFade").AddComponent<Image> ().gameObject.AddComponent<whiteFade> ();
	}

	static GameObject Bullet () {
		GameObject bullet = Make ("bullet");
		bullet.AddComponent<Rigidbody> ();
		Sphere<Collider> (bullet, 0.05f);
		return bullet;
	}

	static GameObject Zombie () {
		GameObject zombie = Make ("zombie");
		zombie.AddComponent<NavMeshAgent> ();
		zombie.AddComponent<Animation> ();
		Sphere<CapsuleCollider> (zombie, 1f);
		// die, attack, slash, hungry, bite, eat 1-2, moan 1-5
		Sounds (zombie, 12);
		zombie.AddComponent<zombieScript> ();
		Make ("Blood", zombie, 0f, 1f, 0f).AddComponent<ParticleSystem> ();
		return zombie;
	}

	static GameObject Monster () {
		GameObject monster = Make ("monster");
		// Host.Dead reads a monster's death from this Animator's "dying" bool and a zombie's from
		// its Animation playing "back_fall", so each prefab needs that component.
		monster.AddComponent<Animator> ();
		monster.AddComponent<NavMeshAgent> ();
		Sphere<CapsuleCollider> (monster, 1.2f);
		// spawn, hurt, hit ground, pain 1-2, kill player, spawn zombies, step 1-2, attack, die, slash
		Sounds (monster, 12);
		monster.AddComponent<monsterScript> ();
		Make ("Smoke", monster).AddComponent<ParticleSystem> ();
		Make ("Blood", monster, 0f, 1.5f, 0f).AddComponent<ParticleSystem> ();
		return monster;
	}

	static GameObject BouncyBall () {
		GameObject ball = Make ("BonceyBall");
		// Renderer's material field starts null, so the ball gets its own Material.
		ball.AddComponent<Renderer> ().material = new Material ();
		ball.AddComponent<Rigidbody> ();
		Sphere<Collider> (ball, 0.2f);
		return ball;
	}
}
