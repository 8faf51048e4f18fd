/*
 * Builds the menu room for the state in menuNavigatorScript.GameStatus (1 start, 2 lost, 3 won)
 * and runs the one-way transition into the game scene. Start finds the room, buttons, light and
 * sounds by name and child index, then sets materials, light, fog, texts and music for that state.
 * Update animates rainbow colors in the won state and slides the zombie forward after a retry from
 * the lost state. startGame runs once: it stops the music, plays effects and loads
 * "VirtuelZombieSlayer" a few seconds later through coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menuScript : MonoBehaviour {

	/// <summary>
	/// Copied from menuNavigatorScript.GameStatus in Start, and both switches use this copy.
	/// </summary>
	private int gameStatus;
	public Material blackMaterial;
	public Material menuMaterial;
	public Material whiteMaterial;
	private GameObject room;
	private GameObject wall1;
	private GameObject wall2;
	private GameObject wall3;
	private GameObject wall4;
	private GameObject ground;
	private GameObject roof;
	private GameObject txtGetReady;
	private GameObject Logo;
	private GameObject txtLost;
	private GameObject txtWon;
	private GameObject play;
	private GameObject settings;
	private GameObject help;
	private GameObject credit;
	private GameObject zombie1;
	private Renderer wall1Render;
	private Renderer wall2Render;
	private Renderer wall3Render;
	private Renderer wall4Render;
	private Renderer roofRender;
	private Renderer groundRender;
	private Light roomLight;
	/// <summary>
	/// Holds all AudioSources on Player in component order. Start assigns indices 0 to 6 to fixed
	/// roles, so reordering Player's components changes which sound plays.
	/// </summary>
	private AudioSource[] music;
	private AudioSource defaultMusic;
	private AudioSource hearthBeat;
	private AudioSource winMusic;
	private AudioSource btnDeepImpact, btnReady, btnPiano, laugh;
	private Text text;
	private Text playBtnText;
	private bool randomRoomColor;
	private bool randomTextColor;
	private bool startOnce;
	private float roomColorSpeed;
	private float textColorSpeed;
	private bool moveZombie1;
	/// <summary>
	/// Spawn budget for bouncy balls. A spawn that schedules the next one takes one from it, and
	/// destoryBall gives one back after removing a ball.
	/// </summary>
	private int ballsLeft;
	/// <summary>
	/// startGame clears this to end the spawn chain.
	/// </summary>
	private bool respawnBoncyBall;

	private void Start () {
		//To set that in the editor is a bit lame since we test in the editor and turn sound on and off a lot.
		AudioListener.volume = 1;
		randomRoomColor = false;
		randomTextColor = false;
		startOnce = false;
		roomColorSpeed = 1.0f;
		textColorSpeed = 2.0f;
		moveZombie1 = false;
		ballsLeft = 10;
		respawnBoncyBall = true;

		gameStatus = menuNavigatorScript.GameStatus;
		room = GameObject.Find ("Room").gameObject;
		// Room's children are taken by position (0 ground, 1 to 4 walls, 5 roof), so the hierarchy
		// order must stay.
		ground = room.transform.GetChild (0).gameObject;
		wall1 = room.transform.GetChild (1).gameObject;
		wall2 = room.transform.GetChild (2).gameObject;
		wall3 = room.transform.GetChild (3).gameObject;
		wall4 = room.transform.GetChild (4).gameObject;
		roof = room.transform.GetChild (5).gameObject;
		wall1Render = wall1.GetComponent<Renderer> ();
		wall2Render = wall2.GetComponent<Renderer> ();
		wall3Render = wall3.GetComponent<Renderer> ();
		wall4Render = wall4.GetComponent<Renderer> ();
		roofRender = roof.GetComponent<Renderer> ();
		groundRender = ground.GetComponent<Renderer> ();
		play = GameObject.Find ("Play").gameObject;
		settings = GameObject.Find ("Settings").gameObject;
		help = GameObject.Find ("Help").gameObject;
		credit = GameObject.Find ("Credit").gameObject;
		zombie1 = GameObject.Find ("zombie1").gameObject;
		// The zombie stays hidden until a retry from the lost state shows it.
		zombie1.SetActive (false);
		Logo = play.transform.GetChild (0).gameObject;
		txtGetReady = play.transform.GetChild (1).gameObject;
		txtLost = play.transform.GetChild (2).gameObject;
		txtWon = play.transform.GetChild (3).gameObject;
		// Walks the first child twice under Play's fifth child to reach the button label.
		playBtnText = play.transform.GetChild (4).gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Text> ();
		text = txtWon.GetComponent<Text> ();
		roomLight = GameObject.Find ("RoomLight").gameObject.GetComponent<Light> ();
		music = GameObject.Find ("Player").gameObject.GetComponents<AudioSource> ();
		defaultMusic = music [0];
		hearthBeat = music [1];
		winMusic = music [2];
		btnDeepImpact = music [3];
		btnReady = music [4];
		btnPiano = music [5];
		laugh = music [6];

		//Depending on which part of the menu you are in, these things will be set
		switch (gameStatus) {
		case 1:
			// Start state: a bright white room with the menu material on every surface, and the
			// default music fading in over 15 seconds.
			roomLight.range = 10.0f;
			roomLight.intensity = 3.0f;
			roomLight.color = Color.white;
			wall1Render.material = menuMaterial;
			wall2Render.material = menuMaterial;
			wall3Render.material = menuMaterial;
			wall4Render.material = menuMaterial;
			roofRender.material = menuMaterial;
			groundRender.material = menuMaterial;
			wall1.layer = 0;
			wall2.layer = 0;
			wall3.layer = 0;
			wall4.layer = 0;
			roof.layer = 0;
			ground.layer = 0;
			Logo.SetActive (true);
			txtGetReady.SetActive (false);
			playBtnText.text = "Enter Bunker";
			StartCoroutine (SoundFadeIn (defaultMusic, 15, true, 1.0f, 0.0f)); 
			break;
		case 2:
			// Lost state: a short-range red light, black walls and roof, and linear fog from 0.1
			// to 1.5 units so almost nothing farther shows. The heartbeat fades in.
			roomLight.range = 4.0f;
			roomLight.intensity = 5.0f;
			roomLight.color = Color.red;
			wall1Render.material = blackMaterial;
			wall2Render.material = blackMaterial;
			wall3Render.material = blackMaterial;
			wall4Render.material = blackMaterial;
			roofRender.material = blackMaterial;
			groundRender.material = menuMaterial;
			wall1.layer = 26;
			wall2.layer = 26;
			wall3.layer = 26;
			wall4.layer = 26;
			roof.layer = 26;
			ground.layer = 0;
			txtLost.SetActive (true);
			playBtnText.text = "Try Again?";
			RenderSettings.fog = true;
			RenderSettings.fogMode = FogMode.Linear;
			RenderSettings.fogStartDistance = 0.1f;
			RenderSettings.fogEndDistance = 1.5f;
			StartCoroutine (SoundFadeIn (hearthBeat, 15, true, 1.0f, 0.0f));
			break;
		case 3:
			// Won state: a white room after a white fade, win music fading in over 30 seconds
			// after 0.5 seconds, rainbow colors on, and the first bouncy ball.
			roomLight.range = 10.0f;
			roomLight.intensity = 2.0f;
			roomLight.color = Color.white;
			wall1Render.material = whiteMaterial;
			wall2Render.material = whiteMaterial;
			wall3Render.material = whiteMaterial;
			wall4Render.material = whiteMaterial;
			roofRender.material = whiteMaterial;
			groundRender.material = whiteMaterial;
			wall1.layer = 0;
			wall2.layer = 0;
			wall3.layer = 0;
			wall4.layer = 0;
			roof.layer = 0;
			ground.layer = 0;
			txtWon.SetActive (true);
			playBtnText.text = "Play Again?";
			GameObject.Find ("WhiteFade").GetComponent<whiteFade> ().BeginWhiteFadeOut (0.01f, 4.0f);
			StartCoroutine (SoundFadeIn (winMusic, 30, true, 1.0f, 0.5f));
			randomRoomColor = true;
			randomTextColor = true;
			spawnBouncyBall ();
			break;
		default:
			break;
		}
	}

	private void Update () {
		if (randomRoomColor) {
			// Hue follows PingPong(Time.time, 1), sweeping 0→1→0 every 2 seconds at full
			// saturation and brightness. At 1.5 s the hue is 0.5 (180°) and ToColor gives cyan (0,
			// 1, 1). All six surfaces get the same color.
			wall1Render.material.SetColor ("_Color", HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * roomColorSpeed, 1), 1, 1)));
			wall2Render.material.SetColor ("_Color", HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * roomColorSpeed, 1), 1, 1)));
			wall3Render.material.SetColor ("_Color", HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * roomColorSpeed, 1), 1, 1)));
			wall4Render.material.SetColor ("_Color", HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * roomColorSpeed, 1), 1, 1)));
			roofRender.material.SetColor ("_Color", HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * roomColorSpeed, 1), 1, 1)));
			groundRender.material.SetColor ("_Color", HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * roomColorSpeed, 1), 1, 1)));
		}

		if (randomTextColor) {
			// Runs at twice the room speed, so the text cycles once per second.
			text.color = HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * textColorSpeed, 1), 1, 1));
		}

		if (moveZombie1) {
			// Moves the zombie 0.01 along z each frame with x and y fixed, so its speed follows
			// the frame rate. Once z drops below 1.6 it stops and its animation halts.
			if (zombie1.transform.position.z >= 1.6f) {
				float z = -0.01f + zombie1.transform.position.z;
				Vector3 newMovement = new Vector3 (-0.07f, -1.93f, z); 
				zombie1.transform.position = newMovement;
			} else {
				moveZombie1 = false;
				zombie1.GetComponent<Animation> ().Stop ();
			}
		}
	}

	public void startGame() {
		// startOnce makes later calls do nothing, so repeated presses cannot start a second
		// transition.
		if (!startOnce) {
			AudioSource tmpMusic = null;
			switch (gameStatus) {
			case 1:
				Logo.SetActive (false);
				txtGetReady.SetActive (true);
				roomLight.intensity = 5.0f;
				roomLight.color = Color.red;
				tmpMusic = defaultMusic;
				btnReady.Play ();
				// The screen starts darkening after 1 second and the scene loads at 5 seconds.
				StartCoroutine (DelayedPlayerBlackFade (1));
				StartCoroutine (startGameIn (5));
				break;
			case 2:
				roomLight.range = 5.0f;
				roomLight.intensity = 8.0f;
				RenderSettings.fog = false;
				btnPiano.Play ();
				tmpMusic = hearthBeat;
				play.SetActive (false);
				settings.SetActive (false);
				help.SetActive (false);
				credit.SetActive (false);
				zombie1.SetActive (true);
				moveZombie1 = true;
				// The laugh plays at 0.5 s, the piano fades out from 2 s over 4 s, darkening
				// starts at 1 s and the scene loads at 6 s.
				StartCoroutine (eviLaugh (0.5f));
				StartCoroutine (SoundFadeOut (btnPiano, 4.0f, 2.0f));
				StartCoroutine (DelayedPlayerBlackFade (1));
				StartCoroutine (startGameIn (6));
				break;
			case 3:
				txtWon.SetActive (false);
				txtGetReady.SetActive (true);
				randomRoomColor = false;
				randomTextColor = false;
				wall1Render.material = menuMaterial;
				wall2Render.material = menuMaterial;
				wall3Render.material = menuMaterial;
				wall4Render.material = menuMaterial;
				roofRender.material = menuMaterial;
				groundRender.material = menuMaterial;
				tmpMusic = winMusic;
				btnReady.Play ();
				// A zero budget and the cleared flag end the spawn chain. An Invoke already
				// pending still spawns one ball but schedules no more.
				ballsLeft = 0;
				respawnBoncyBall = false;
				DestoryAllBalls ();
				DestoryAllBalls ();
				// Lets menuBlackFading draw in the next scene, since it reads this flag in its
				// Start.
				menuNavigatorScript.FadeStatus = false;
				GameObject.Find ("WhiteFade").gameObject.GetComponent<whiteFade> ().BeginWhiteFadeToBlack (2.0f, 2.0f);
				StartCoroutine (startGameIn (5));
				break;
			default:
				break;
			}
			// Stops the state's looping music at once so it does not play under the transition
			// sounds.
			tmpMusic.Stop ();
			startOnce = true;
		}
	}

	public void btnSound() {
		btnDeepImpact.Play ();
	}

	public void changeGameController(int value) {
		menuNavigatorScript.gameController = value;
	}

	public void changeGameDifficulty(int difficulty) {
		menuNavigatorScript.difficulty = difficulty;
	}

	public void changeGameFps(bool value) {
		menuNavigatorScript.ShowFps = value;
	}

	public void changeGameAmmoUI(bool value) {
		menuNavigatorScript.AmmoCounter = value;
	}

	public void changeGameVibration(bool value) {
		menuNavigatorScript.Vibration = value;
	}

	public void BouncyBall() {
		Invoke ("spawnBouncyBall", 0.5f);
	}

	private void spawnBouncyBall() {
		// The prefab comes from Resources. The name is reset because Instantiate adds a suffix,
		// and DestoryAllBalls finds balls by this exact name.
		GameObject go = Instantiate (Resources.Load ("BonceyBall", typeof (GameObject))) as GameObject;
		go.name = "BonceyBall";
		// The hue comes from Time.time × 20, so the color depends on when the ball spawns.
		go.GetComponent<Renderer> ().material.SetColor ("_Color", HSBColor.ToColor (new HSBColor (Mathf.PingPong (Time.time * 20, 1), 1, 1)));
		// Sets x and z between -4.5 and 4.6 and the height between 1 and 4.6.
		float x = UnityEngine.Random.Range (-4.5f, 4.6f);
		float y = UnityEngine.Random.Range (1.0f, 4.6f);
		float z = UnityEngine.Random.Range (-4.5f, 4.6f);
		go.transform.position = new Vector3 (x, y, z);	
		// Picks a random direction and scales it to a push of 500. Normalizing first gives every
		// ball the same size of push.
		Vector3 force = new Vector3 (UnityEngine.Random.Range (-2f, 2f), UnityEngine.Random.Range (-2f, 2f), UnityEngine.Random.Range (-2f, 2f));	
		force.Normalize ();
		go.GetComponent<Rigidbody> ().AddForce (force * 500);
		// Each ball is removed 5 seconds later. A new ball follows 0.5 seconds after each spawn,
		// but only while the budget is above zero at spawn time.
		StartCoroutine (destoryBall (go, 5));
		if (ballsLeft > 0 && respawnBoncyBall) {
			BouncyBall ();
			ballsLeft--;
		}
	}

	private void DestoryAllBalls() {
		// Scans every GameObject in the scene and destroys those named as spawned balls.
		foreach (GameObject obj in FindObjectsOfType<GameObject>()){
			if (obj.name == "BonceyBall") {
				Destroy (obj);	
			}
		}
	}

	private IEnumerator destoryBall(GameObject ball, float delay) {
		yield return new WaitForSeconds (delay);
		Destroy (ball);
		ballsLeft++;
	}

	private IEnumerator startGameIn(float time) {
		yield return new WaitForSeconds (time);
		SceneManager.LoadScene ("VirtuelZombieSlayer");
	}

	private IEnumerator eviLaugh (float time) {
		yield return new WaitForSeconds (time);
		laugh.Play ();
	}

	private IEnumerator DelayedPlayerBlackFade(float time) { 
		yield return new WaitForSeconds (time);
		// Direction 1 darkens the screen through the menuBlackFading on Player's first child.
		GameObject.Find("Player").gameObject.transform.GetChild(0).GetComponent<menuBlackFading>().BeginBlackFade (1);
	}

	IEnumerator SoundFadeOut (AudioSource audioSource, float FadeTime, float delay) { 
		yield return new WaitForSeconds (delay);
		float startVolume = audioSource.volume;
		// Each frame removes startVolume × deltaTime / FadeTime, so volume 1 with FadeTime 4
		// reaches 0 in about 4 seconds. The volume is then restored so a later Play starts at the
		// old level.
		while (audioSource.volume > 0) {
			audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
			yield return null;
		}
		audioSource.Stop ();
		audioSource.volume = startVolume;
	}

	IEnumerator SoundFadeIn (AudioSource audioSource, float FadeTime, bool loop, float maxvolume, float delay) { 
		yield return new WaitForSeconds (delay);
		audioSource.Play ();
		if (loop)  {
			audioSource.loop = true;
		}
		audioSource.volume = 0;
		// Volume rises by deltaTime / FadeTime per frame whatever maxvolume is, so reaching 1.0
		// takes FadeTime seconds. The final assignment removes the overshoot of the last step.
		while (audioSource.volume < maxvolume) {
			audioSource.volume += 1.0f * Time.deltaTime / FadeTime;
			yield return null;
		}
		audioSource.volume = maxvolume;
	}
}
