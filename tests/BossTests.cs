using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class BossTests : Play {

	static GameObject BossArrives () {
		Do ("click changeGameDifficulty 1");
		EnterLevel ();
		Fight (() => GameObject.Find ("monster") != null, false);
		return GameObject.Find ("monster");
	}

	[Fact]
	public void BossChasesFleesAndSummons () {
		GameObject monster = BossArrives ();
		Assert.True (Vector3.Distance (monster.transform.position, Camera.main.transform.position) > 21f);
		Assert.Contains ("Defeat The Boss", Do ("wait 0.1"));
		Assert.True (Find<AudioSource> ("Boss_Audio").isPlaying);
		Assert.True (playerScript.disableZombieRespawn);
		Vector3 spawnedAt = monster.transform.position;
		Do ("look -45 0");
		Do ("trigger");
		Do ("trigger");
		Do ("wait 2.3");
		Assert.Equal (spawnedAt, monster.transform.position);
		NavMeshAgent agent = monster.GetComponent<NavMeshAgent> ();
		Do ("wait 1");
		Assert.Equal (3f, agent.speed);
		Assert.NotEqual (spawnedAt, monster.transform.position);
		// with no zombie in front of it, each bullet costs a hitpoint: three at difficulty 1
		Fight (() => LivingZombies ().All (z => Behind (z, monster)), false);
		ParticleSystem blood = monster.transform.GetChild (1).GetComponent<ParticleSystem> ();
		int hits = 0;
		for (int shot = 0; shot < 40 && agent.speed == 3f; shot++) {
			LookAt (monster.transform.position);
			Do ("trigger");
			Do ("wait 0.2");
			if (blood.isPlaying)
				hits++;
			Do ("wait 0.3");
		}
		Assert.Equal (3, hits);
		Assert.Equal (5f, agent.speed);
		Vector3 hideout = agent.destination;
		Assert.True (Vector3.Distance (hideout, Camera.main.transform.position) > 21f);
		Fight (() => LivingZombies ().Count (z => Vector3.Distance (z.transform.position, hideout) < 1f) == 3, false);
		Fight (() => agent.speed == 3f, false);
		Fight (1f);
		Assert.True (Vector3.Distance (agent.destination, Camera.main.transform.position) < 0.1f);
	}

	[Fact]
	public void BossKillsThePlayer () {
		GameObject monster = BossArrives ();
		Fight (() => Vector3.Distance (monster.transform.position, Camera.main.transform.position) < 6f, false);
		for (int i = 0; i < 300 && !monster.GetComponent<Animator> ().GetBool ("attacking"); i++)
			Do ("wait 0.01");
		Do ("wait 1.2");
		Assert.False (playerScript.playerDied);
		Do ("wait 0.2");
		Assert.True (playerScript.playerDied);
		Assert.True (monster.GetComponents<AudioSource> ()[5].isPlaying);
		Assert.Equal (2, menuNavigatorScript.GameStatus);
	}

	[Fact]
	public void BossKilledOpensTheWayOut () {
		KillBoss ();
		Assert.Empty (LivingZombies ());
		Transform door = GameObject.Find ("Door").transform;
		Do ("wait 3.6");
		Assert.Null (GameObject.Find ("Outdoor"));
		Do ("wait 0.5");
		Assert.All (new[] { "Outdoor", "Basment_outdoor", "DoorTrigger", "OutdoorTrigger" }, name => Assert.NotNull (GameObject.Find (name)));
		Assert.Null (GameObject.Find ("DoorCollision"));
		Assert.Null (GameObject.Find ("AmmoCounter"));
		Assert.False (door.GetComponent<Collider> ().enabled);
		Assert.True (playerScript.disableZombieRespawn);
		Do ("wait 1.5");
		Assert.Equal (0f, door.eulerAngles.y);
		Do ("wait 0.5");
		Assert.Equal (90f, door.eulerAngles.y, 3);
		Do ("wait 1");
		Assert.True (Find<Light> ("SunLight1").enabled);
		Assert.True (Find<Light> ("SunLight2").range > 10f);
		Assert.True (RenderSettings.fogEndDistance > 20f);
		Do ("wait 2");
		Assert.True (Find<Animator> ("Player").GetBool ("pWin"));
	}

	[Fact]
	public void EscapeWithTheCounterOff () {
		Do ("click changeGameAmmoUI false");
		KillBoss ();
		Do ("wait 7");
		Do ("look 70 0");
		Do ("look 0 0");
		for (int i = 0; i < 100 && GameObject.Find ("Wind") == null; i++)
			Do ("wait 0.1");
		Assert.Equal (0f, GameObject.Find ("Door").transform.eulerAngles.y);
		Assert.NotNull (GameObject.Find ("DoorCollision"));
		Assert.True (Find<AudioSource> ("Outdoor_Audio").isPlaying);
		Do ("wait 2.9");
		Assert.NotNull (GameObject.Find ("Basement"));
		Do ("wait 0.2");
		Assert.Null (GameObject.Find ("Basement"));
		for (int i = 0; i < 100 && menuNavigatorScript.GameStatus != 3; i++)
			Do ("wait 0.1");
		Assert.True (menuNavigatorScript.FadeStatus);
		Image white = Find<Image> ("WhiteFade");
		Do ("wait 11");
		Assert.True (white.color.a > 0f);
		Assert.Contains ("VirtuelZombieSlayer", Do ("wait 8.8"));
		Assert.EndsWith ("Play Again?", Do ("wait 0.4"));
	}
}
