/*
 * Runs a boss enemy through a cycle. After a spawn pause it chases the main camera on the NavMesh
 * and loses a hitpoint per bullet. When its hitpoints run out it spends a life, runs to a random
 * far point, summons zombies there and resumes the chase. Touching the player's collision object
 * while vulnerable starts an attack. Whether that attack kills the player is decided 1.3 seconds
 * later by whether the boss is still vulnerable. Bool fields shared by Update, the trigger handler
 * and the coroutines carry the state, and footstep sounds loop through Invoke until their stop
 * flag is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;

public class monsterScript : MonoBehaviour {

	bool focusPlayer;
	bool followPlayer;
	bool isdead;
	bool vulnerable;
	bool stopRunningSound;
	bool stopWalkingSound;
	bool fleeing;
	bool vibrating;
	bool vibrationStatus;
	int vibrations;
	int lives;
	int hitpoints;
	int currenthitpoints;
	/// <summary>
	/// Copied from the menu in Start. Only 1, 2 or 3 set lives, hitpoints and zombie count; any
	/// other value leaves all three at zero.
	/// </summary>
	int difficulty;
	int zombiesToSpawn;

	Transform goal;
	NavMeshAgent agent;
	GameObject player;
	AudioSource[] sounds;
	AudioSource mAttack, mPain1, mPain2, mHurt, mDie, mHitGround, mKillPlayer, mSpawnZombies, mSpawn, mStep1, mStep2, mSlash;
	Animator animator;
	Vector3 newPosition;


	void Start () {
		
		animator = GetComponent<Animator> ();
		focusPlayer = false;
		followPlayer = false;
		isdead = false;
		stopWalkingSound = false;
		stopRunningSound = false;
		vulnerable = true;
		fleeing = false;
		player = GameObject.Find ("Player").gameObject;
		difficulty = menuNavigatorScript.difficulty;
		vibrations = 100;
		vibrating = false;
		vibrationStatus = menuNavigatorScript.Vibration;

		agent = GetComponent<NavMeshAgent> ();
		// The sound fields are assigned by component order, so the object needs at least 12
		// AudioSource components in exactly this order, or Start throws on the index.
		sounds = GetComponents<AudioSource>();
		mSpawn = sounds[0];
		mHurt = sounds[1];
		mHitGround = sounds[2];
		mPain1 = sounds[3];
		mPain2 = sounds[4];
		mKillPlayer = sounds[5];
		mSpawnZombies = sounds[6];
		mStep1 = sounds[7];
		mStep2 = sounds[8];
		mAttack = sounds[9];
		mDie = sounds[10];
		mSlash = sounds[11];

		switch(difficulty) 
		{
		case 1:
			lives = 3;
			hitpoints = 3;
			zombiesToSpawn = 3;
			break;
		case 2:
			lives = 4;
			hitpoints = 4;
			zombiesToSpawn = 4;
			break;
		case 3:
			lives = 5;
			hitpoints = 5;
			zombiesToSpawn = 5;
			break;
		}

		currenthitpoints = hitpoints;

		animator.SetBool ("idling", false);
		animator.SetBool ("attacking", false);
		animator.SetBool ("dmgtaken", false);
		animator.SetBool ("dying", false);
		animator.SetBool ("iswalking", false);
		animator.SetBool ("isrunning", false);

		mSpawn.Play();
		StartCoroutine(SpawnDelay(3));
	}

	void Update () 
	{

		if (followPlayer) 
		{
			// The target is re-read every frame so the agent tracks the camera as it moves, not
			// the Player object.
			goal = Camera.main.transform;
			agent.destination = goal.position;
		}

		if (focusPlayer) 
		{
			Vector3 relativePos = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
			transform.LookAt(relativePos);
		}

		if (vibrating)
		{
			startVibration();
		}

		// Arriving within 5 units of the flee target ends the run; the boss idles and
		// SummonZombies begins there.
		if (fleeing && Vector3.Distance (transform.position, newPosition) <= 5)
		{
			fleeing = false;
			stopRunningSound = true;
			animator.SetBool ("isrunning", false);
			animator.SetBool ("idling", true);
			StartCoroutine ("SummonZombies");
		}

		Vector3 relativePos2 = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
		// Turns child 1, the child that holds the blood particle system, toward the player at the
		// boss's own height.
		gameObject.transform.GetChild (1).gameObject.transform.LookAt (relativePos2);

	}

	void OnTriggerEnter(Collider col) 
	{
		if (col.gameObject.name == "bullet" && vulnerable) {

			// Lives counts escapes left. At difficulty 1 (3 lives, 3 hitpoints) the boss flees
			// after hits 3, 6 and 9, and the tenth hit kills it because lives is then 0.
			if (lives > 0) 
			{
				CallRandomPainSound ();
				currenthitpoints --;
				Destroy (col.gameObject);
				StartCoroutine (Bloodstream (0.4f));

				if (currenthitpoints < 1) 
				{
					mHurt.Play ();
					stopWalkingSound = true;
					vulnerable = false;
					followPlayer = false;
					// Halts the agent in place; FleeFromPlayer then sets a new speed and
					// destination.
					agent.destination = gameObject.transform.position;
					agent.speed = 0;
					FleeFromPlayer ();
				}
			} 
			else
			{
				vulnerable = false;
				Die ();
			}
		}

		// Requiring vulnerable keeps a fleeing or summoning boss from attacking.
		if (col.gameObject.name == "PlayerCollision" && !isdead && vulnerable) 
		{
			stopWalkingSound = true;
			focusPlayer = true;
			GameObject.Find ("Player").GetComponent<autowalker> ().disableWalking ();
			mAttack.Play ();
			animator.SetBool ("iswalking", false);
			animator.SetBool ("attacking", true);
			// Each slash lands only if the boss is still vulnerable when it fires, so losing the
			// last hitpoint mid-attack cancels the slashes still pending.
			StartCoroutine (MonsterHit1 (0.4f));
			StartCoroutine (MonsterHit2 (0.9f));
			StartCoroutine ("AttackPlayer");

			if (vibrationStatus) {Handheld.Vibrate ();}
		}
	}

	/// <summary>
	/// Spends one life and refills hitpoints, so the next round of bullets counts from full again.
	/// </summary>
	private void FleeFromPlayer()
	{
		fleeing = true;
		focusPlayer = false;
		stopRunningSound = false;
		lives--;
		currenthitpoints = hitpoints;
		animator.SetBool ("attacking", false);
		animator.SetBool ("iswalking", false);
		animator.SetBool ("isrunning", true);
		agent.speed = 5;
		CallRandomRunSound ();
		newPosition = new Vector3 (Random.Range(-16f,16f), 0, Random.Range (-16f,16f));
		// Rerolls inside the ±16 square until the point is more than 21 units from the camera.
		// This needs some point of that square to lie that far away.
		while (Vector3.Distance (newPosition, Camera.main.transform.position) <= 21)
		{
			newPosition = new Vector3 (Random.Range(-16f,16f), 0, Random.Range (-16f,16f));
		}
		agent.destination = newPosition;		
	}

	public void LaughAtPlayer()
	{
		mKillPlayer.Play ();
	}

	/// <summary>
	/// Freezes the agent and clears the steering flags so Update stops moving it. The stop flags
	/// end both footstep loops at their next rescheduling.
	/// </summary>
	private void Die()
	{
		agent.destination = gameObject.transform.position;
		agent.speed = 0;
		animator.SetBool ("iswalking", false);
		animator.SetBool ("idling", false);
		animator.SetBool ("attacking", false);
		animator.SetBool ("dying", true);
		isdead = true;
		followPlayer = false;
		focusPlayer = false;
		stopRunningSound = true;
		stopWalkingSound = true;
		mDie.Play ();
		StartCoroutine (DelayedFallSound (1.5f));

		GameObject.Find ("Player").GetComponent<playerScript> ().BossKilled ();
	}

	/// <summary>
	/// This method and RandomRunSound call each other through Invoke every 0.4 s. The flag is
	/// checked only when scheduling, so a step already queued still plays.
	/// </summary>
	private void CallRandomRunSound()
	{
		if (!stopRunningSound) {
			Invoke ("RandomRunSound", 0.4f);
		}
	}

	private void RandomRunSound()
	{
		if (Random.value < 0.5f) 
		{
			mStep1.Play ();
		} else 
		{
			mStep2.Play ();
		}

		CallRandomRunSound ();
	}

	/// <summary>
	/// Same loop as the running steps, at a 0.7 s interval.
	/// </summary>
	private void CallRandomWalkSound()
	{
		if (!stopWalkingSound) {
			Invoke ("RandomWalkSound", 0.7f);
		}
	}

	private void RandomWalkSound()
	{
		if (Random.value < 0.5f) 
		{
			mStep1.Play ();
		} else 
		{
			mStep2.Play ();
		}

		CallRandomWalkSound ();
	}
		
	private void CallRandomPainSound()
	{
		if (Random.value < 0.5f)
		{
			mPain1.Play ();
		} 
		else 
		{
			mPain2.Play ();
		}
	}

	/// <summary>
	/// Reached after the spawn delay and after each summon; it restores vulnerability so bullets
	/// count again.
	/// </summary>
	private void ChasePlayer()
	{
		agent.speed = 3;
		followPlayer = true;
		focusPlayer = false;
		vulnerable = true;
		animator.SetBool ("iswalking", true);
		CallRandomWalkSound ();
	}

	private void startVibration()
	{
		// Called once per frame while vibrating, so vibration lasts up to 100 frames before the
		// flag clears.
		if (vibrations > 0) 
		{
			Handheld.Vibrate ();
			vibrations--;
		}
		if(vibrations == 0)
		{
			vibrating = false;
		}
	}

	IEnumerator MonsterHit1 (float time) 
	{
		yield return new WaitForSeconds(time);
		if(vulnerable)
		{
			mSlash.Play();
			GameObject.Find ("Player").GetComponent<playerScript> ().PlayerHurt1 ();
		}
	}

	IEnumerator MonsterHit2 (float time) 
	{
		yield return new WaitForSeconds(time);
		if(vulnerable)
		{
			mSlash.Play();
			GameObject.Find ("Player").GetComponent<playerScript> ().PlayerHurt2 ();
		}
	}

	/// <summary>
	/// Started once from Update when the flight ends. The zombies come from the Resources prefab
	/// "zombie" and are placed on the flee target.
	/// </summary>
	IEnumerator SummonZombies () 
	{
		yield return new WaitForSeconds(1f);
		animator.SetBool ("idling", false);
		animator.SetBool ("attacking", true);
		StartCoroutine(Smoke(5f));
		mSpawnZombies.Play ();

		for (int i=0; i< zombiesToSpawn; i++) 
		{
			GameObject myZombie = Instantiate(Resources.Load("zombie", typeof(GameObject))) as GameObject;
			myZombie.name = "zombie";
			myZombie.transform.position = newPosition;
		}

		yield return new WaitForSeconds(5f);
		animator.SetBool ("attacking", false);
		stopWalkingSound = false;
		ChasePlayer ();
	}

	/// <summary>
	/// If a bullet made the boss flee during the 1.3 s, the player may walk again. Otherwise the
	/// player loses, and the collider is disabled so no further triggers fire.
	/// </summary>
	IEnumerator AttackPlayer () 
	{
		yield return new WaitForSeconds(1.3f);
		if(!vulnerable)
		{
			GameObject.Find ("Player").GetComponent<autowalker> ().enableWalking ();
		}
		else
		{
			playerScript.playerDied = true;
			gameObject.GetComponent<CapsuleCollider>().enabled = false;
			GameObject.Find ("Player").GetComponent<playerScript> ().disableShooting ();
			mSpawn.Play ();
			animator.SetBool ("attacking", false);
			animator.SetBool ("idling", true);
			StartCoroutine ("DelayedKill");
			GameObject.Find ("Player").GetComponent<playerScript>().PlayerDies();
			GameObject.Find ("Player").GetComponent<playerScript>().playerLost();
		}
	}

	/// <summary>
	/// Plays one last slash 3 s after the loss, then returns to idle.
	/// </summary>
	IEnumerator DelayedKill () 
	{
		yield return new WaitForSeconds(3f);
		animator.SetBool ("idling", false);
		animator.SetBool ("attacking", true);
		mSlash.Play ();
		yield return new WaitForSeconds(0.3f);
		animator.SetBool ("attacking", false);
		animator.SetBool ("idling", true);
	}

	IEnumerator DelayedFallSound (float delay) 
	{
		yield return new WaitForSeconds(delay);
		mHitGround.Play ();
	}
	
	/// <summary>
	/// Child 1 carries the blood particles and child 0 the smoke; each plays for the given delay.
	/// </summary>
	IEnumerator Bloodstream (float delay) 
	{
		gameObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds(delay);
		gameObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Stop ();
	}

	IEnumerator Smoke (float delay) 
	{
		gameObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds(delay);
		gameObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
	}


	/// <summary>
	/// The boss idles for the delay before its first chase, although it can already be shot.
	/// </summary>
	IEnumerator SpawnDelay (float delay) 
	{
		animator.SetBool ("idling", true);
		yield return new WaitForSeconds(delay);
		animator.SetBool ("idling", false);
		ChasePlayer ();
	}
}
