using UnityEngine;
using System.Collections;
using UnityEngine.AI;


/// <summary>
/// This zombie chases the main camera on a NavMesh. It dies when a trigger named "bullet" enters
/// and attacks on "PlayerCollision".
/// </summary>
public class zombieScript : MonoBehaviour {
	//Variables

	//Agents Goal
	private Transform goal;
	private NavMeshAgent agent;

	//Agents sounds
	private AudioSource[] sounds;
	private AudioSource randomSound, soundDie, soundAttack, soundSlash, soundHungry, soundBite, soundEat1, soundEat2, soundMoan1, soundMoan2, soundMoan3, soundMoan4, soundMoan5;

	//Other
	private GameObject player;
	private bool vibrating, isDead, ready, vibrationStatus, disableRespawn, focusPlayer, isPlayerDeath;
	private int vibrations;

	//agent speed
	private float speed;

	void Start()
	{
		// This counts the Handheld.Vibrate calls per attack, one per frame while vibrating. It is
		// never reset, so later attacks of the same instance get no frame-by-frame vibration.
		vibrations = 100;
		vibrating = false;
		isDead = false;
		ready = true;
		speed = 1f;
		vibrationStatus = menuNavigatorScript.Vibration;
		player = GameObject.Find ("Player").gameObject; 
		focusPlayer = false;

	
		// The order of the AudioSource components fixes their roles. At least 12 are needed, with
		// indices 0 to 6 for death and attack and 7 upward for idle moans.
		sounds = GetComponents<AudioSource>(); //contains all audio source of the agent
		//assign the sounds on the audio sources array
		soundDie = sounds[0];
		soundAttack = sounds[1];
		soundSlash = sounds[2];
		soundHungry = sounds[3];
		soundBite = sounds[4];
		soundEat1 = sounds[5];
		soundEat2 = sounds[6];
		soundMoan1 = sounds[7];
		soundMoan2 = sounds[8];
		soundMoan3 = sounds[9];
		soundMoan4 = sounds[10];
		soundMoan5 = sounds[11];


		GetComponent<Animation>().Play ("walk");
		// This starts a chain in which each RandomSounds call schedules the next one 7 s later.
		// The chain ends once the zombie or the player is dead.
		CallRandomNoise ();


	}

	//start the sequence to call a random sound
	void CallRandomNoise() {
		//start only random sounds when zombie alive and player is alive 
		if ( !isDead && !isPlayerDeath) {
			//add delay of 7 seconds
			Invoke ("RandomSounds", 7f);
		}
	}

	//will choose a random sound and will call the CallRandomNoise Function if the previos check fails
	void RandomSounds() {
		//initialize the sounds again to get an up to date array
		sounds = GetComponents<AudioSource>();
		//choose a sound from index 7 to the end, because only the first 7 are reserved for attack sequences. 
		int rand = Random.Range (7, sounds.Length);
		//sets the picked index to the sound variable for output
		randomSound = sounds [rand];
		//stop all element, and play only if zombie is alive and player is alive
		if (!isDead) {
			// The int Random.Range excludes its maximum, so rand runs from 7 to Length-1. A dead
			// player ends the chain without stopping the picked sound.
			if ( !isPlayerDeath) {
				randomSound.Play ();
				CallRandomNoise ();
			}
		} else {
			randomSound.Stop ();
		}
	}

	//vibration during actack of zombie
	void startVibration(){
		// The count stops at zero, and vibrating clears on the same frame as the last call.
		if (vibrations > 0) {
			//vibrate 100 times
			Handheld.Vibrate ();
			//reduce the vibration variable
			vibrations--;

		}
		if (vibrations == 0) {
			//end vibration
			vibrating = false;
		}
	}

	public void StartDelay() {
		// This stops the animation and clears ready for 5 s, which pauses chasing in Update.
		StartCoroutine ("Delay");
	}

	//particle emitter is active for delay time 
	IEnumerator Bloodstream(float delay) {
		//get the particle environment and start the emitting of particles
		this.gameObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (delay);
		//stop the particle emitting
		this.gameObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Stop();
	}


	//sounds fade out for array of sounds
	IEnumerator SoundsFadeOut(AudioSource[] audioSource, float FadeTime, float delay) {
		yield return new WaitForSeconds (delay);
		//over all sounds of array
		foreach(AudioSource sound in audioSource){
			//take initial volume
			float startVolume = sound.volume;
			//as long as volume higher then 0 reduce the volume accourding ti FadeTime
			while (sound.volume > 0) {
				// The fade is linear. Starting at volume 1 with FadeTime 2, each frame removes
				// deltaTime/2, so it takes about 2 s. Sources fade one after another, so the total
				// time is the count times FadeTime.
				sound.volume -= startVolume * Time.deltaTime / FadeTime;

				yield return null;
			}
			//stop sound and set volume back to the original one
			sound.Stop ();
			// Volume is restored after Stop so the source plays at its original level next time.
			sound.volume = startVolume;

		}
	}

	//sound fade out for one sound 
	//same as sound fade out for array but with option of only one audiosource attached
	IEnumerator SoundFadeOut(AudioSource audioSource, float FadeTime, float delay) {
		yield return new WaitForSeconds (delay);
	
			float startVolume = audioSource.volume;
			while (audioSource.volume > 0) {
				audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

				yield return null;
			}
			audioSource.Stop ();
			audioSource.volume = startVolume;

	}


	IEnumerator Delay() {
		GetComponent<Animation> ().Stop ();
		ready = false;
		//wait 5 seconds
		yield return new WaitForSeconds(5f);
		GetComponent<Animation> ().Play ("walk");
		ready = true;
	}

	// delays the change of animation 
	IEnumerator DelayedBite() {
		// Two seconds after the bite starts, the zombie walks again with stopping distance 2. The
		// distance drops to 1 another 2 s later, and the attack animation starts at 0.8 s.
		yield return new WaitForSeconds(2);
		GetComponent<Animation> ().Stop ();
		GetComponent<Animation> ().Play ("walk");
		//start timing for attacking player
		StartCoroutine ("DelayedAttack");
		//start timing for changing stopping distance
		StartCoroutine ("DelayedAgentDis");
		//set new stopping distance to 2
		agent.stoppingDistance = 2f;
	}

	//play biting sound
	IEnumerator DelayedBiteSound(float time) {
		yield return new WaitForSeconds(time);
		soundBite.Play ();
	}

	//play slashing sound
	IEnumerator DelayedSlashSound(float time) {
		yield return new WaitForSeconds(time);
		soundSlash.Play ();
	}

	//play eating sound
	IEnumerator DelayedEating1Sound(float time) {
		yield return new WaitForSeconds(time);
		soundEat1.Play ();
	}
	//play eating sound
	IEnumerator DelayedEating2Sound(float time) {
		yield return new WaitForSeconds(time);
		soundEat2.Play ();
	}

	//change animation to attack and enable vibration
	IEnumerator DelayedAttack() {
		// Sound offsets from this point are slash at 0 and 0.5 s, bite at 0.1 and 0.6 s, and
		// eating at 0.3 and 4 s.
		yield return new WaitForSeconds(0.8f);
		if (vibrationStatus) {
			vibrating = true;
		}

		GetComponent<Animation> ().Stop ();
		GetComponent<Animation> ().Play ("attack");
		//play slash sound
		StartCoroutine (DelayedSlashSound(0f));
		StartCoroutine (DelayedSlashSound(0.5f));
		//play bite sound
		StartCoroutine (DelayedBiteSound(0.1f));
		StartCoroutine (DelayedBiteSound(0.6f));
		//play eating sound
		StartCoroutine (DelayedEating1Sound(0.3f));
		StartCoroutine (DelayedEating2Sound(4f));

	}

	//change stopping distance of agent
	IEnumerator DelayedAgentDis() {
		yield return new WaitForSeconds(2);
		agent.stoppingDistance = 1f;
	}

	IEnumerator stopAnimation() {
		//play and stop animation for changing body position furthermore not rtotating in the air
		GetComponent<Animation> ().Play ("walk");
		// The walk clip is applied briefly so the pose resets before stopping.
		yield return new WaitForSeconds(0.001f);
		GetComponent<Animation> ().Stop ();
	}

	//attack after at least 1.5s delay
	IEnumerator AttackPlayer(){
		// The player has 1.5 s after contact to kill the zombie. The hits at 0.4 and 0.9 s land
		// before this check.
		yield return new WaitForSeconds(1.5f);

		if (isDead) {
			//if you killed the zombie in time just keep moving no damage
			StartCoroutine ("PlayerSurrivedAttack");
		} else {
			//attack the player
			playerScript.playerDied = true;
			// Disabling the collider stops further triggers from this zombie during the kill
			// sequence.
			this.GetComponent<CapsuleCollider>().enabled = false;
			GameObject.Find ("Player").GetComponent<playerScript> ().disableShooting();
			soundHungry.Play ();
			StartCoroutine ("stopAnimation");
			StartCoroutine ("DelayedBite");
			GameObject.Find ("Player").GetComponent<playerScript> ().PlayerDies ();
			GameObject.Find ("Player").GetComponent<playerScript> ().playerLost ();
		}
	}

	//play sound and start player hurt 1 animation/effect for delay
	IEnumerator zombieHit1(float time){
		yield return new WaitForSeconds(time);
		if (!isDead) {
			soundSlash.Play ();
			GameObject.Find ("Player").GetComponent<playerScript> ().PlayerHurt1 ();

		}
	}

	//play sound and start player hurt 2 animation/effect for delay
	IEnumerator zombieHit2(float time){
		yield return new WaitForSeconds(time);
		if (!isDead) {
			soundSlash.Play ();
			GameObject.Find ("Player").GetComponent<playerScript> ().PlayerHurt2 ();
		}
	}

	//Spawns a zombie at x and z random position of -16 to 16 and y to 0.01. Distance for spawning zombie 
	// minimum distance to player is bigger 21
	public void SpawnZombie() {
		//Instantiate zombie
		GameObject zombie = Instantiate(Resources.Load("zombie", typeof(GameObject))) as GameObject;
		//set name oh zombie to zombie in hierarchy
		zombie.name = "zombie";

		//get random position in x and z coordinates
		float x = Random.Range(-16f, 16f);
		//get constant height (y is up in unity)
		float y = 0.01f;
		float z = Random.Range(-16f, 16f);

		// The loop ends only if some point of the square lies more than 21 from the camera. With
		// the camera near the origin only the corners qualify, since (16, 16) lies about 22.6
		// away.
		zombie.transform.position = new Vector3(x, y, z);

		//zombie always spawns more than 21 away from player
		while(Vector3.Distance(zombie.transform.position, Camera.main.transform.position) <= 21f)
		{
			x = Random.Range(-16f, 16f);
			z = Random.Range(-16f, 16f);

			zombie.transform.position = new Vector3(x, y, z);

		}
	}

	void PlayerSurrivedAttack(){
		//start walking if players survived, not counting no player collision detected
		GameObject.Find ("Player").GetComponent<autowalker> ().enableWalking();
	}

	/// <summary>
	/// Unlike a bullet hit, this neither destroys the zombie, nor counts the kill, nor respawns.
	/// </summary>
	public void killzombie() {
		//if not dead kill zombie else do nothing
		if (!isDead) {
			//disable collider
			this.GetComponent<CapsuleCollider> ().enabled = false;
			//kill zombie
			isDead = true;
			focusPlayer = false;
			ready = false;

			GetComponent<Animation> ().Stop ();
			GetComponent<Animation> ().Play ("back_fall");

			//play a sound
			soundDie.Play ();

		}
	}

	//used for 3 scenarios: 
	//(1) killing zombie by shooting
	//(2) attacking player and starting delayed attack
	//(3) zombie still alice after agony time is up. damage for player while walking
	void OnTriggerEnter (Collider col)
	{
		//if collision with bullet
		if(col.gameObject.name == "bullet")
		{
			//disable collider
			this.GetComponent<CapsuleCollider>().enabled = false;
			//call zombieKilled function
			GameObject.Find ("Player").GetComponent<playerScript> ().zombieKilled();
			isDead = true;
			focusPlayer = false;
			ready = false;

			//destroy bullet on scene
			Destroy(col.gameObject);

			//play a bloodstream after 0.4 seconds
			StartCoroutine (Bloodstream(0.4f));

			//stop walking animation
			GetComponent<Animation> ().Stop ();
			//start falling back animation from the bullet
			GetComponent<Animation> ().Play ("back_fall");


			//Note: don't set speed = 0 or the zombie would free  in the air.

			//play death sound
			soundDie.Play ();

			//destroy zombie after 6s delay
			Destroy (this.gameObject, 6f);
			//start spawning a new zombie wich takes again 9s to reach your position
			if (!disableRespawn) {
				// disableRespawn is copied from playerScript each Update, so respawning stops as
				// soon as that flag is set.
				SpawnZombie ();
			} else {
				//no more respawn if 30s passed, player still doing good
			}
		}

		//if zombie touches player
		if(col.gameObject.name == "PlayerCollision" && !isDead)
		{
			//attack
			//make player not control able and do stuff like that
			focusPlayer = true; //focus the player
			//stop player from moving
			GameObject.Find ("Player").GetComponent<autowalker> ().disableWalking ();


			//play attack sound
			soundAttack.Play ();

			//change animation to attack
			GetComponent<Animation> ().Stop ();
			GetComponent<Animation> ().Play ("attack");

			//hurt player with delay
			StartCoroutine (zombieHit1(0.4f));
			StartCoroutine (zombieHit2(0.9f));

			//vibration on mobile when ready for bite
			if(vibrationStatus)
				Handheld.Vibrate();
			
			//attack after delay functions only when player missed his window
			StartCoroutine ("AttackPlayer");
		}
	}

	/// <summary>
	/// While alive and ready, the agent re-targets the camera every frame and its speed grows by
	/// 0.05 per second, reaching 2 after 20 s. Once dead, the agent is pinned to its own position
	/// with speed 0 and only the child turns toward the player.
	/// </summary>
	void Update () {
	
		disableRespawn = playerScript.disableZombieRespawn;
		isPlayerDeath = playerScript.playerDied;


		//start vibration at the attach moment
		if (vibrating) {
			startVibration ();
		}


		//stop walking and move zombie if killed back
		if (!isDead) {
			//start walking
			if (ready) {
				//walk towards player
				goal = Camera.main.transform;
				//set navMesh Agent
				agent = GetComponent<NavMeshAgent> ();
				//set navMesh Agent component
				agent.destination = goal.position;
				//increase speed over time
				speed += 0.05f*Time.deltaTime;
				//speed up the agent every time
				agent.speed = speed;

				//focus on player
				if (focusPlayer) {
					// Using the zombie's own height keeps LookAt turning only around the vertical
					// axis.
					Vector3 lookVec = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);

					//look at movingSphere
					this.transform.LookAt (lookVec);
				}
			} 
			} else {
				//moveing back if killed but only for the child object only
				Vector3 lookVec = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);

				//focus on back child
				this.gameObject.transform.GetChild(0).gameObject.transform.LookAt(lookVec);
				//set agent destination to zombies position
				agent.destination = this.gameObject.transform.position;
				//stop agent
				agent.speed = 0f;
			}
	}


}
