using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play {

	static Vector3 Position (string name) {
		return GameObject.Find (name).transform.position;
	}

	// Looking at the feet for one frame toggles walking
	static void ToggleWalking (float yaw) {
		Do ("look 70 " + yaw);
		Do ("look 0 " + yaw);
	}

	[Fact]
	public void LevelStart () {
		Do ("click startGame");
		Do ("wait 5");
		Assert.Equal ("VirtuelZombieSlayer", Engine.sceneName);
		Do ("wait 1");
		Assert.All (new[] { "Outdoor", "Basment_outdoor", "DoorTrigger", "OutdoorTrigger", "OutdoorCollision", "Wind" }, name => Assert.Null (GameObject.Find (name)));
		Assert.True (Find<AudioSource> ("Basement_Audio").isPlaying);
		Text timer = Find<Text> ("TextUI");
		Assert.Equal (("Surrive for 3 minutes", 0f), (timer.text, timer.color.a));
		Vector3 zombie = Position ("zombie");
		Do ("trigger");
		ToggleWalking (0f);
		Do ("wait 1");
		Assert.Equal (12, playerScript.currentBullets);
		Assert.Equal (new Vector3 (0f, 1.78f, 0f), Position ("Player"));
		Do ("wait 2");
		Assert.InRange (timer.color.a, 0.9f, 1f);
		Do ("wait 0.8");
		Assert.Equal (zombie, Position ("zombie"));
		Do ("wait 2.5");
		Assert.InRange (timer.color.a, -0.1f, 0.01f);
		Assert.NotEqual (zombie, Position ("zombie"));
		Do ("wait 3.5");
		Assert.Equal (0.4f, Find<AudioSource> ("Basement_Audio").volume);
		Assert.Equal (0f, GUI.color.a);
	}

	[Fact]
	public void CardboardTriggerShootsAndReloads () {
		EnterLevel ();
		Do ("wait 4.1");
		Do ("trigger");
		Assert.Equal (11, playerScript.currentBullets);
		Assert.True (GameObject.Find ("muzzleFlash").GetComponent<ParticleSystem> ().isPlaying);
		Do ("wait 0.1");
		Assert.InRange (Position ("bullet").z, 10f, 20f);
		Do ("trigger");
		Assert.Equal (11, playerScript.currentBullets);
		Do ("wait 3.5");
		for (int i = 0; i < 12; i++) {
			Do ("trigger");
			Do ("wait 0.3");
		}
		Assert.Equal (0, playerScript.currentBullets);
		Do ("trigger");
		Do ("wait 2.9");
		Assert.Equal (0, playerScript.currentBullets);
		Do ("wait 0.2");
		Assert.Equal (12, playerScript.currentBullets);
	}

	[Fact]
	public void AutoAimFiresAtAZombie () {
		Do ("click changeGameController 2");
		EnterLevel ();
		Do ("wait 5");
		Do ("look 0 0");
		Assert.Equal (12, playerScript.currentBullets);
		LookAt (Position ("zombie"));
		Assert.Equal (11, playerScript.currentBullets);
		Do ("wait 0.3");
		Assert.True (GameObject.Find ("zombie").GetComponent<Animation> ().IsPlaying ("back_fall"));
	}

	[Fact]
	public void BulletKillsAZombie () {
		EnterLevel ();
		Do ("wait 4.1");
		GameObject zombie = GameObject.Find ("zombie");
		LookAt (zombie.transform.position);
		Do ("trigger");
		Do ("wait 0.2");
		Assert.False (zombie.GetComponent<CapsuleCollider> ().enabled);
		Assert.True (zombie.transform.GetChild (0).GetComponent<ParticleSystem> ().isPlaying);
		Assert.True (zombie.GetComponent<Animation> ().IsPlaying ("back_fall"));
		Assert.True (zombie.GetComponent<AudioSource> ().isPlaying);
		GameObject spawned = LivingZombies ().Single ();
		Assert.True (Vector3.Distance (spawned.transform.position, Camera.main.transform.position) > 20.5f);
		Do ("wait 5.8");
		Assert.Equal (2, All ("zombie").Length);
		Do ("wait 0.3");
		Assert.Equal (new[] { spawned }, All ("zombie"));
	}

	[Fact]
	public void KillsReachingAMilestoneSpawnOneMore () {
		EnterLevel ();
		Do ("wait 4.1");
		for (int kill = 0; kill < 3; kill++) {
			LookAt (LivingZombies ()[0].transform.position);
			Do ("trigger");
			Do ("wait 0.4");
		}
		Assert.Single (LivingZombies ());
		Do ("wait 1");
		Assert.Equal (2, LivingZombies ().Length);
	}

	[Fact]
	public void ZombiesWalkFasterAndMoan () {
		EnterLevel ();
		GameObject zombie = GameObject.Find ("zombie");
		Do ("wait 6");
		AudioSource[] moans = zombie.GetComponents<AudioSource> ().Skip (7).ToArray ();
		Assert.Contains (moans, moan => moan.isPlaying);
		Vector3 from = zombie.transform.position;
		Do ("wait 1");
		Vector3 to = zombie.transform.position, camera = Camera.main.transform.position;
		Assert.InRange (Vector3.Distance (from, to), 1.05f, 1.15f);
		Assert.True (Vector3.Distance (to, camera) < Vector3.Distance (from, camera) - 1f);
		Assert.InRange (zombie.GetComponent<NavMeshAgent> ().speed, 1.14f, 1.16f);
	}

	static GameObject WaitForAttack () {
		for (int i = 0; i < 2400 && !LivingZombies ().Any (z => z.GetComponent<Animation> ().IsPlaying ("attack")); i++)
			Do ("wait 0.01");
		return LivingZombies ().Single (z => z.GetComponent<Animation> ().IsPlaying ("attack"));
	}

	[Fact]
	public void ZombieKillsThePlayer () {
		EnterLevel ();
		Do ("wait 4.1");
		int vibrations = Handheld.vibrations;
		ToggleWalking (225f);
		Assert.True (autowalker.IsWalkingNow);
		WaitForAttack ();
		Assert.False (autowalker.IsWalkingNow);
		Assert.True (Handheld.vibrations > vibrations);
		Light playerLight = GameObject.Find ("Player").transform.GetChild (3).GetComponent<Light> ();
		Do ("wait 0.42");
		Assert.Equal (Color.red, playerLight.color);
		Do ("wait 0.1");
		Assert.Equal (Color.white, playerLight.color);
		Do ("wait 1");
		Assert.True (Find<Animator> ("Player").GetBool ("pDie"));
		Assert.Equal ((2, false), (menuNavigatorScript.GameStatus, menuNavigatorScript.FadeStatus));
		Assert.Contains ("VirtuelZombieSlayer", Do ("wait 12.8"));
		Assert.EndsWith ("Try Again?", Do ("wait 0.4"));
	}

	[Fact]
	public void ZombieShotInTimeLetsThePlayerWalkOn () {
		EnterLevel ();
		LookAt (WaitForAttack ().transform.position);
		Do ("trigger");
		Do ("look 0 0");
		Do ("wait 1.6");
		Assert.False (playerScript.playerDied);
		ToggleWalking (0f);
		Assert.True (autowalker.IsWalkingNow);
	}

	[Fact]
	public void WalkingAndDoubleTriggerReload () {
		EnterLevel ();
		Do ("wait 4.1");
		ToggleWalking (90f);
		Do ("wait 1");
		Vector3 at = Position ("Player");
		Assert.InRange (at.x, 3f, 3.3f);
		Assert.Equal ((1.78f, 0f), (at.y, (float)System.Math.Round (at.z, 3)));
		// Looking at the feet for more than a frame stops walking once
		Do ("look 70 90");
		Do ("wait 0.01");
		Assert.False (autowalker.IsWalkingNow);
		Do ("look 0 90");
		at = Position ("Player");
		Do ("wait 0.5");
		Assert.Equal (at, Position ("Player"));
		Do ("trigger");
		Do ("trigger");
		Assert.Equal (11, playerScript.currentBullets);
		Do ("wait 3.1");
		Assert.Equal (12, playerScript.currentBullets);
	}

	[Fact]
	public void CollisionStopsAndPushesBack () {
		EnterLevel ();
		Do ("wait 4.1");
		ToggleWalking (270f);
		Do ("wait 6");
		Assert.False (autowalker.IsWalkingNow);
		Assert.InRange (Position ("Player").x, -15.3f, -15f);
		ToggleWalking (270f);
		Assert.True (autowalker.IsWalkingNow);
	}

	[Fact]
	public void PlayerCollisionFollowsTheCamera () {
		EnterLevel ();
		Do ("wait 4.1");
		ToggleWalking (45f);
		Do ("wait 1");
		Assert.Equal (Camera.main.transform.position, Position ("PlayerCollision"));
		Assert.True (Position ("PlayerCollision").x > 1f);
	}

	[Fact]
	public void AmmoCounterShowsTheBullets () {
		EnterLevel ();
		Assert.Equal ("12/12", Find<Text> ("AmmoCounter").text);
		Do ("wait 4.1");
		Do ("trigger");
		Do ("wait 0.1");
		Assert.Equal ("11/12", Find<Text> ("AmmoCounter").text);
	}
}
