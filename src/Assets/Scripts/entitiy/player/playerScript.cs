/*
 * Drives the player's gun, pain and death reactions, and the level's progress from basement to
 * outdoors. Start looks up scene objects by exact name and child index, hides the outdoor area,
 * fills a table of kill-count milestones and starts a locked opening period. Update fires on a
 * viewer trigger press when gameController is 1; otherwise it casts a ray from the gun and reacts
 * to objects whose name contains "zombie". It also requests a zombie spawn when the kill count
 * sits on a milestone, and spawns the boss once the difficulty's time limit passes. BossKilled
 * opens the door to the outdoors, and the trigger colliders then close it behind the player and
 * start the white fade back to the menu.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playerScript : MonoBehaviour {


    /// <summary>
    /// Found in Start by child index under Player: right hand is child 0 and left hand is child 1.
    /// Reordering Player's children changes what these hold.
    /// </summary>
    private GameObject leftHand;
    private GameObject rightHand;
    private GameObject gun;
    /// <summary>
    /// First child of the gun. Bullets take its position and rotation and are pushed along its
    /// forward axis, and the aiming ray starts here.
    /// </summary>
    private GameObject spawnPoint;

    /// <summary>
    /// Level pieces found by exact scene name in Start. The outdoor set starts inactive and is
    /// switched on by UnlockAndOpenDoor; the basement set is switched off after the door closes.
    /// </summary>
    private GameObject basement;
    private GameObject basementOutdoor;
    private GameObject door;
    private GameObject outdoor;
    private GameObject DoorCol;
    private GameObject body;
    private GameObject player;
    private GameObject doorcloseTrigger;
    private GameObject outdoorTrigger;
    private GameObject basementCollision;
    private GameObject outdoorCollision;
    private GameObject Wind;
    private GameObject ammoCounter;
    /// <summary>
    /// playerLight is Player's child 3. hurtBlink flashes it red and restores range 2 and intensity
    /// 2, and DelayedPlayerSound leaves it red and wide on death.
    /// </summary>
    private Light muzzleFlash, playerLight;
    private ParticleSystem muzzleParticle;
    private AudioSource playerSounds, horrorAmbient, outdoorAmbient;
    private AudioSource bossAmbient;

    public int playerControllerChoice;

    public AudioClip shootingSound, reloadingSound,
                     pain1, pain2, dyingSound, dyingAmbient;
    private Animator animator;

    private Light sunlight1, sunlight2, flashlight;
    public float fireRate, reloadTime;
    /// <summary>
    /// Static so other scripts can read the ammo through the properties below. It is refilled to
    /// bulletsPerMag in Start and at the end of each Reload.
    /// </summary>
    public static int currentBullets;
    public static int bulletsPerMag;
    /// <summary>
    /// Kill counts at which Update requests one more zombie. Start fills all 50 entries from the
    /// difficulty offset.
    /// </summary>
    private int[] mileStones;
    private int difficulty;
    private int zombiesKilled;
    /// <summary>
    /// Time.time when Start ran. Update compares the time since then with maxScoreTime to decide
    /// when the boss appears.
    /// </summary>
    private float elapsedTime;
    /// <summary>
    /// A trigger press less than catchTime (0.25 s) after the previous press is ignored.
    /// </summary>
    private float lastClickTime;
    private double catchTime;
    /// <summary>
    /// Grows toward fireRate in Update and is reset to 0 by each shot. Shoot refuses while it is
    /// below fireRate.
    /// </summary>
    private float fireTimer;
    private static bool isDead;
    /// <summary>
    /// isReloading and isShooting also act as general input locks: Idling, PlayerDies and
    /// disableShooting set both. Update returns early while isReloading is true.
    /// </summary>
    private bool isReloading, isShooting, diedOnce;
    /// <summary>
    /// isCoroutineExecuting keeps a second Execute from starting while one waits. isExecuting lets
    /// Update start Execute once per arrival at a milestone.
    /// </summary>
    private bool isLocked, isCoroutineExecuting, isExecuting;
    private bool winOnce, unlockDoorOnce; // used so that disableRespawn is called once
    private static bool disableRespawn;
    /// <summary>
    /// Seconds of survival before the boss: 120, 180 or 300 for difficulty 1, 2 or 3. It stays 0
    /// for any other value.
    /// </summary>
    private int maxScoreTime;
    /// <summary>
    /// doorClosed and whiteFadeOnce make the DoorTrigger and OutdoorTrigger reactions run once.
    /// stopIncreasingAmbient ends Update's outdoor volume ramp.
    /// </summary>
    private bool doorClosed, whiteFadeOnce, stopIncreasingAmbient;
    private bool bossSpawned;

    /// <summary>
    /// This shows or hides frames per second of the game on the ui and the bullets.
    /// </summary>
    bool uiFPS;
    bool uiAmmo;

    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 60;
        player = GameObject.Find("Player").gameObject;
        animator = player.GetComponent<Animator>();
        // These child indices must match the Player hierarchy. The flashlight is the first child
        // of the left hand's first child.
        rightHand = player.transform.GetChild(0).gameObject;
        leftHand = player.transform.GetChild(1).gameObject;
        flashlight = leftHand.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Light>();
        // Taken from this object rather than Player. Update resets its rotation every frame.
        body = this.gameObject.transform.GetChild(2).gameObject;
        playerLight = player.transform.GetChild(3).gameObject.GetComponent<Light>();
        doorcloseTrigger = GameObject.Find("DoorTrigger").gameObject;
        outdoorTrigger = GameObject.Find("OutdoorTrigger").gameObject;
        gun = rightHand.transform.GetChild(0).gameObject;
        spawnPoint = gun.transform.GetChild(0).gameObject;
        muzzleParticle = gun.transform.FindChild("muzzleFlash").GetComponent<ParticleSystem>();
        basement = GameObject.Find("Basement").gameObject;
        basementCollision = GameObject.Find("BasementCollision").gameObject;
        basementOutdoor = GameObject.Find("Basment_outdoor").gameObject;
        outdoorCollision = GameObject.Find("OutdoorCollision").gameObject;
        playerSounds = GetComponent<AudioSource>();
		bossAmbient = GameObject.Find("Boss_Audio").gameObject.GetComponent<AudioSource>();
        horrorAmbient = GameObject.Find("Basement_Audio").gameObject.GetComponent<AudioSource>();
		outdoorAmbient = GameObject.Find("Outdoor_Audio").gameObject.GetComponent<AudioSource> ();
        door = GameObject.Find("Door").gameObject;
        DoorCol = GameObject.Find("DoorCollision").gameObject;
        outdoor = GameObject.Find("Outdoor").gameObject;
        sunlight1 = GameObject.Find("SunLight1").gameObject.GetComponent<Light>();
        sunlight2 = GameObject.Find("SunLight2").gameObject.GetComponent<Light>();
        Wind = GameObject.Find("Wind").gameObject;
        animator.SetBool("pIdle",false);
        animator.SetBool("pFire",false);
        animator.SetBool("pReload",false);
        animator.SetBool("pDie",false);
        animator.SetBool("pWin", false);

        // isDead and disableRespawn are static, so their values would survive a scene reload if
        // they were not reset here.
        isDead = false;
        unlockDoorOnce = false;
        diedOnce = false;
        zombiesKilled = 0;
        bossSpawned = false;
        isCoroutineExecuting = false;
        // Arms the milestone check in Update so the first milestone reached starts Execute.
        isExecuting = true;
        winOnce = false;
        disableRespawn = false;
        doorClosed = false;
        whiteFadeOnce = false;
        stopIncreasingAmbient = false;

        bulletsPerMag = 12;
        mileStones = new int[50];
        difficulty = menuNavigatorScript.difficulty;
        uiFPS = menuNavigatorScript.ShowFps;
        uiAmmo = menuNavigatorScript.AmmoCounter;
        fireRate = .25f;
        reloadTime = 3.0f;
        lastClickTime = 0.0f;
        catchTime = .25;
        zombiesKilled = 0;

        isShooting = false;
        isReloading = false;

        // The outdoor area, its triggers and collision, and the wind start hidden.
        // UnlockAndOpenDoor and closeDoor turn them on later.
        outdoor.SetActive(false);
        basementOutdoor.SetActive(false);
        doorcloseTrigger.SetActive(false);
        outdoorTrigger.SetActive(false);
        outdoorCollision.SetActive(false);
        Wind.SetActive(false);
        // The basement ambient loops and rises from 0 by 1/20 per second. It reaches 0.4 after
        // about 8 s.
        StartCoroutine(SoundFadeIn(horrorAmbient, 20.0f, true, .4f));
        if (!uiFPS)
        {
            GameObject.Find("GvrFPSCanvas").gameObject.SetActive(false);
        }
        else
        {
            GameObject.Find("GvrFPSCanvas").gameObject.SetActive(true);
        }
        // Cached before it may be hidden, because GameObject.Find does not return inactive
        // objects. PlayerDies and UnlockAndOpenDoor use this reference later.
        ammoCounter = GameObject.Find("AmmoCounter");
        if (!uiAmmo)
        {
            GameObject.Find("AmmoCounter").gameObject.SetActive(false);
        }
        else
        {
            GameObject.Find("AmmoCounter").gameObject.SetActive(true);
        }
        currentBullets = bulletsPerMag;
        // Idling runs up to its first wait right away. Input and walking are therefore locked
        // before the first Update.
        StartCoroutine("Idling");
        StartCoroutine(pIdle());
        elapsedTime = Time.time;
        GameObject.Find("zombie").GetComponent<zombieScript>().StartDelay();

        int offset = 0;
        switch (difficulty)
        {
            case 1:
                maxScoreTime = 120;
                offset = 5;
                break;
            case 2:
                maxScoreTime = 180;
                offset = 3;
                break;
            case 3:
                maxScoreTime = 300;
                offset = 3;
                break;
        }
        // difference grows by offset times index, so entries are offset times the triangular
        // numbers. With offset 5 the table is 5, 15, 30, 50, …; with offset 3 it is 3, 9, 18, 30,
        // …. An unmatched difficulty leaves offset 0 and every entry 0.
        int difference = 0;
        int index = 1;
        for (int i = 0; i < mileStones.Length; ++i)
        {
            difference += offset * index;
            mileStones[i] = difference;
            ++index;
        }
    }

    /// <summary>
    /// Returns without firing while the fire interval has not passed, the magazine is empty, a
    /// reload lock is set or the player is dead. Otherwise it loads the bullet prefab from
    /// Resources, places it at the spawn point and pushes it forward. It then plays sound,
    /// animation and muzzle particles, removes the bullet after 3 s, takes one round and restarts
    /// the fire interval.
    /// </summary>
    void Shoot()
    {
        if (fireTimer < fireRate || currentBullets <= 0 || isReloading || isDead)
            return;
        isShooting = true;
        GameObject bullet = Instantiate(Resources.Load("bullet", typeof(GameObject))) as GameObject;
        bullet.name = "bullet";
        Rigidbody bulletRb = bullet.GetComponent<Rigidbody>();

        bullet.transform.rotation = spawnPoint.transform.rotation;
        bullet.transform.position = spawnPoint.transform.position;
        bulletRb.AddForce(spawnPoint.transform.forward * 7000f);
        playerSounds.PlayOneShot(shootingSound);
        StartCoroutine(pFire());
        StartCoroutine(muzzle());
        Destroy(bullet, 3f);
        currentBullets--;
        fireTimer = 0.0f;
        isShooting = false;
    }


    /// <summary>
    /// diedOnce limits this to one run. Shooting is locked through both flags, walking stops and
    /// the ammo display is hidden. A black fade starts after 2 s, both ambient sources fade over 5
    /// s, and the global listener volume fades over 10 s. If the boss exists, it laughs.
    /// </summary>
    public void PlayerDies()
    {
        if (!diedOnce)
        {
            playerSounds.PlayOneShot(dyingAmbient);
            isReloading = true;
            isShooting = true;
            StartCoroutine("DelayedPlayerSound");
            pDie();
            GameObject.Find("Player").GetComponent<autowalker>().disableWalking();
            ammoCounter.SetActive(false);
            StartCoroutine(DelayedPlayerBlackFade(2.0f));
            StartCoroutine(SoundFadeOut(horrorAmbient, 5.0f, 0.0f));
            StartCoroutine (SoundFadeOut (bossAmbient, 5.0f, 0.0f));
            StartCoroutine(AudioListenerFadeOut(10.0f, 0.0f));
            diedOnce = true;
			if (bossSpawned) {
				GameObject.Find("monster").GetComponent<monsterScript> ().LaughAtPlayer ();
			}
        }
    }


	/// <summary>
	/// Starts the Gamewon coroutine by name and tells every active zombie to die right away.
	/// </summary>
	public void BossKilled()
	{
		StartCoroutine ("Gamewon");
		KillAllZombies ();
	}


    /// <summary>
    /// Counts each zombie the player kills.
    /// </summary>
    public void zombieKilled()
    {
        zombiesKilled++;
    }

    /// <summary>
    /// These static properties let other scripts read and set the shared death, respawn and ammo
    /// state without a reference to this component.
    /// </summary>
    public static bool playerDied
    {
        get { return isDead; }
        set { isDead = value; }
    }

    public static bool disableZombieRespawn
    {
        get { return disableRespawn; }
        set { disableRespawn = value; }
    }

    public static int ammoui_currentbullets
    {
        get { return currentBullets; }
        set { currentBullets = value; }
    }

    public static int ammoui_totalbullets
    {
        get { return bulletsPerMag; }
        set { bulletsPerMag = value; }
    }

    /// <summary>
    /// Clears both input locks unless the player is dead.
    /// </summary>
    public void EnableShooting()
    {
        if (!isDead) { 
            isReloading = false;
            isShooting = false;
        } 
    }

    /// <summary>
    /// Sets the same flags Update and Shoot treat as locks, so firing and clicks stop until
    /// EnableShooting or a finished Reload clears them.
    /// </summary>
    public void disableShooting()
    {
            isReloading = true;
            isShooting = true;
    }

    /// <summary>
    /// A reload already under way ignores further requests.
    /// </summary>
    public void startReloading()
    {
        if (!isDead) { 
            if (isReloading)
                return;
            StartCoroutine(Reload());
        }
    }

    public void PlayerHurt1()
    {
        if (!isDead) { 
            StartCoroutine("hurtBlink");
            playerSounds.PlayOneShot(pain1);
        } 
    }

    public void PlayerHurt2()
    {
        if (!isDead) { 
            StartCoroutine("hurtBlink");
            playerSounds.PlayOneShot(pain2); 
        }
    }

    /// <summary>
    /// After delay, lowers the global volume in equal steps from its starting level. From 1.0 with
    /// FadeTime 10, each frame removes deltaTime/10, so it reaches 0 in about 10 s.
    /// </summary>
    IEnumerator AudioListenerFadeOut(float FadeTime, float delay)
    {
        yield return new WaitForSeconds (delay);
        float startVolume = AudioListener.volume;
        while (AudioListener.volume > 0)
        {
            AudioListener.volume -= startVolume * Time.deltaTime / FadeTime;
            yield return null;
        }
    }

    /// <summary>
    /// Waits 4 s, then unlocks and opens the door.
    /// </summary>
    IEnumerator Gamewon()
    {
        yield return new WaitForSeconds (4.0f);
        UnlockAndOpenDoor ();
    }

    /// <summary>
    /// One 0.05 s red flash of the player light, after which range, intensity and colour return to
    /// the normal values.
    /// </summary>
    IEnumerator hurtBlink()
    {
        playerLight.range = 10f;
        playerLight.intensity = 8f;
        playerLight.color = Color.red;
        yield return new WaitForSeconds(0.05f);
        playerLight.range = 2f;
        playerLight.intensity = 2f;
        playerLight.color = Color.white;

    }

    IEnumerator muzzle()
    {
        muzzleParticle.Play();
        yield return new WaitForSeconds(0.1f);

    }

    

    /// <summary>
    /// Holds isReloading for reloadTime (3 s), which blocks Shoot and Update's input handling. The
    /// magazine is then refilled. The 2.8 s animation ends just before the lock is released.
    /// </summary>
    public IEnumerator Reload()
    {
        if (isDead)
            yield break;
        isReloading = true;
        playerSounds.PlayOneShot(reloadingSound);
        StartCoroutine(pReload());
        yield return new WaitForSeconds(reloadTime);
        currentBullets = bulletsPerMag;
        isReloading = false;
    }







    /* These are coroutines for the animations */

    IEnumerator pIdle()
    {
        // Turns the idle animation on after 0.2 s and back off 5 s later.
        yield return new WaitForSeconds(.2f);
        animator.SetBool("pIdle", true);
        yield return new WaitForSeconds(5.0f);
        animator.SetBool("pIdle", false);

    }

    IEnumerator pFire()
    {
        animator.SetBool("pFire", true);
        yield return new WaitForSeconds(0.24f);
        animator.SetBool("pFire", false);
    }

    IEnumerator pReload()
    {
        animator.SetBool("pReload", true);
        yield return new WaitForSeconds(2.8f);
        animator.SetBool("pReload", false);
    }

    void pDie()
    {
       animator.SetBool("pDie", true);
       
    }

    /// <summary>
    /// After 5 s it plays the win animation, turns off the flashlight and locks shooting. 2.5 s
    /// later it disables the animator, which holds the current pose.
    /// </summary>
    IEnumerator pWin()
    {
        yield return new WaitForSeconds (5.0f);
        animator.SetBool ("pWin", true);
        flashlight.enabled = false;
        disableShooting ();
        yield return new WaitForSeconds(2.5f);
        animator.enabled = false;
    }

    /// <summary>
    /// Opening period: walking and shooting stay locked for 5 s, then both are released.
    /// </summary>
    IEnumerator Idling()
    {
        isReloading = true;
        isShooting = true;
        GameObject.Find("Player").GetComponent<autowalker>().disableWalking();
        yield return new WaitForSeconds(5.0f);
        GameObject.Find("Player").GetComponent<autowalker>().enableWalking();
        isReloading = false;
        isShooting = false;
    }

    IEnumerator DelayedPlayerBlackFade(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Find("Player").GetComponent<blackFading>().BeginBlackFade(1);
    }


    /// <summary>
    /// 3 s into death, widens the player light to range 1000 in red and plays the dying sound.
    /// </summary>
    IEnumerator DelayedPlayerSound()
    {
        yield return new WaitForSeconds(3.0f);
        playerLight.range = 1000f;
        playerLight.intensity = 8f;
        playerLight.color = Color.red;
        playerSounds.PlayOneShot(dyingSound);

    }

	/// <summary>
	/// Requests one zombie spawn 1 s later. A call that arrives while a request is still waiting
	/// ends at once.
	/// </summary>
	IEnumerator Execute ()
	{
		if (isCoroutineExecuting)
			yield break;
		isCoroutineExecuting = true;
		yield return new WaitForSeconds (1f);
		GameObject.Find ("zombie").GetComponent<zombieScript> ().SpawnZombie ();
		isCoroutineExecuting = false;
	}

	/// <summary>
	/// Adds 0.01 per frame until the value reaches 1. From 0 that takes about 100 frames.
	/// </summary>
	IEnumerator AmbientIntensity()
	{
		while (RenderSettings.ambientIntensity < 1.0f)
		{
			RenderSettings.ambientIntensity += 0.01f;
			yield return null;
		}
	}

	/// <summary>
	/// After 2.6 s both sun lights turn on. Each frame, sunlight2's range grows by
	/// PingPong(Time.time, 70) until it passes 400. At Time.time 30, for example, each frame adds
	/// 30.
	/// </summary>
	IEnumerator Sunlight ()
	{
		yield return new WaitForSeconds (2.6f);
		sunlight1.enabled = true;
		sunlight2.enabled = true;
		while (sunlight2.range < 400.0f) 
		{
			var speed = 70f;
			double amplitude = Mathf.PingPong (Time.time, speed);
			float originalRange = sunlight2.range;

			double newRange = originalRange + amplitude;

			amplitude = amplitude / speed * 0.5 + 0.5;
			sunlight2.range = System.Convert.ToSingle(newRange);
			yield return null; 
		}
	}

	/// <summary>
	/// Works like Sunlight: each frame after 2.6 s it adds PingPong(Time.time, 100) to the fog end
	/// distance until that distance passes 500.
	/// </summary>
	IEnumerator DisableFog()
	{
		yield return new WaitForSeconds (2.6f);
		while (RenderSettings.fogEndDistance < 500.0f) 
		{
			var speed = 100f;
			double amplitude = Mathf.PingPong (Time.time, speed);
			float originalDistance = RenderSettings.fogEndDistance;

			double newDistance = originalDistance + amplitude;

			amplitude = amplitude / speed * 0.5 + 0.5;
			RenderSettings.fogEndDistance = System.Convert.ToSingle(newDistance);
			yield return null; 
		}
	}

	/// <summary>
	/// After delay, lowers the source's volume in equal steps over FadeTime, then stops it. The
	/// original volume is put back so a later Play starts at the old level.
	/// </summary>
	IEnumerator SoundFadeOut(AudioSource audioSource, float FadeTime, float delay)
	{
		yield return new WaitForSeconds (delay);
		float startVolume = audioSource.volume;
		while (audioSource.volume > 0) 
		{
			audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
			yield return null;
		}
		audioSource.Stop ();
		audioSource.volume = startVolume;
	}

	/// <summary>
	/// Starts playback at volume 0 and adds deltaTime/FadeTime each frame, whatever maxvolume is.
	/// With FadeTime 5 and maxvolume 0.4 the rise takes 2 s. The final line sets the volume to
	/// exactly maxvolume.
	/// </summary>
	IEnumerator SoundFadeIn(AudioSource audioSource, float FadeTime, bool loop, float maxvolume)
	{
		audioSource.Play ();
		if (loop)
			audioSource.loop = true;
		audioSource.volume = 0.0f;
		while (audioSource.volume < maxvolume) 
		{
			audioSource.volume += 1 * Time.deltaTime / FadeTime;
			yield return null;
		}
		audioSource.volume = maxvolume;
	}


	/// <summary>
	/// Opens the door 2 s after it is unlocked.
	/// </summary>
	IEnumerator DelayedOpenDoor()
	{
		yield return new WaitForSeconds (2.0f);
		GameObject.Find ("Door").GetComponent<Door> ().doorOpen ();
	}

	/// <summary>
	/// 3 s after the door closes, removes the basement and its collision. It deactivates every
	/// active object named exactly "zombie"; FindObjectsOfType only returns active objects.
	/// </summary>
	IEnumerator DeleteBasementAndZombies()
	{
		yield return new WaitForSeconds (3.0f);
		basement.SetActive (false);
		basementCollision.SetActive (false);
		GameObject[] clones ;
		clones = GameObject.FindObjectsOfType<GameObject> ();
		foreach(GameObject clone in clones ) 
		{
			if (clone.name == "zombie")
			{
				clone.SetActive (false);
			}

		
		}
	}

   /// <summary>
   /// Loads the menu after 13 s and records status 2 with FadeStatus false for the menu script.
   /// </summary>
   public void playerLost()
    {
        bool gameLost = false;
        if (!gameLost)
        {
            StartCoroutine(GameLost(13f));
            menuNavigatorScript.GameStatus = 2;
            menuNavigatorScript.FadeStatus = false;
            gameLost = true;
        }
    }

    /// <summary>
    /// Loads the Menu scene after the given number of seconds.
    /// </summary>
    IEnumerator Gamewon(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("Menu");
    }

    IEnumerator GameLost(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("Menu");
    }

	/// <summary>
	/// Closes the door behind the player and schedules the basement removal. It re-enables the door
	/// and outdoor blockers and the door collider, which closes the way back.
	/// </summary>
	void closeDoor()
	{
		GameObject.Find ("Door").GetComponent<Door> ().doorClose ();
		StartCoroutine ("DeleteBasementAndZombies");
		DoorCol.SetActive (true);
		outdoorCollision.SetActive (true);
		door.GetComponent<Collider> ().enabled = true;
	}

	/// <summary>
	/// Unlocks the door now and opens it 2 s later. It brings in the outdoor area, its triggers,
	/// the sunlight and the fog clearing, and starts the win pose. It hides the ammo display and
	/// stops zombie respawns. The door blockers are switched off so the player can walk through.
	/// </summary>
	void UnlockAndOpenDoor ()
	{
		GameObject.Find ("Door").GetComponent<Door> ().doorUnlocked ();
		StartCoroutine ("DelayedOpenDoor");
		outdoor.SetActive (true);
		basementOutdoor.SetActive (true);
		doorcloseTrigger.SetActive (true);
		outdoorTrigger.SetActive (true);
		StartCoroutine ("Sunlight");
		StartCoroutine ("DisableFog");

    
		StartCoroutine (pWin ());
		ammoCounter.SetActive(false);
		disableRespawn = true;
		DoorCol.SetActive (false);
		door.GetComponent<Collider> ().enabled = false;
	}

	/// <summary>
	/// Only objects named exactly "zombie" are killed, so spawned zombies must carry that name.
	/// </summary>
	void KillAllZombies ()
	{
		GameObject[] zombies = GameObject.FindObjectsOfType <GameObject> ();
		foreach(GameObject zombie in zombies)
		{
			if (zombie.name == "zombie")
			{
				zombie.GetComponent<zombieScript> ().killzombie ();
			}
		}
	}

	/// <summary>
	/// Places the boss at a random point in the 32 by 32 square around the origin, just above the
	/// ground. It picks new points until the boss is more than 21 units from the main camera.
	/// </summary>
	void spawnBoss()
	{
		GameObject monster = Instantiate(Resources.Load("monster", typeof(GameObject))) as GameObject;
		monster.name = "monster";
		bossSpawned = true;
		float xPos = Random.Range(-16f, 16f);
		float yPos = 0.01f;
		float zPos = Random.Range(-16f, 16f);
		monster.transform.position = new Vector3(xPos, yPos, zPos);

		while (Vector3.Distance(monster.transform.position, Camera.main.transform.position) <= 21f)
		{
			xPos = Random.Range(-16f, 16f);
			zPos = Random.Range(-16f, 16f);
			monster.transform.position = new Vector3(xPos, yPos, zPos);

		}
	}

    

	/// <summary>
	/// The three blocker colliders stop the walker and switch it to reposing. DoorTrigger, once,
	/// closes the door, starts the wind and the outdoor ambient, and fades out the boss audio.
	/// OutdoorTrigger, once, schedules the menu load after 20 s, records status 3 and starts a
	/// white fade. It also brightens ambient light, fades the outdoor sound after 15 s and ends
	/// Update's volume ramp.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "BasementCollision") 
		{
			GameObject.Find ("Player").GetComponent<autowalker> ().stopWalking ();
			GameObject.Find ("Player").GetComponent<autowalker> ().disableWalking ();
			GameObject.Find ("Player").GetComponent<autowalker> ().enableReposing ();
		}
		if (col.gameObject.name == "OutdoorCollision") {
			GameObject.Find ("Player").GetComponent<autowalker> ().stopWalking ();
			GameObject.Find ("Player").GetComponent<autowalker> ().disableWalking ();
			GameObject.Find ("Player").GetComponent<autowalker> ().enableReposing ();
		}
		if (col.gameObject.name == "DoorCollision") {
			GameObject.Find ("Player").GetComponent<autowalker> ().stopWalking ();
			GameObject.Find ("Player").GetComponent<autowalker> ().disableWalking ();
			GameObject.Find ("Player").GetComponent<autowalker> ().enableReposing ();
		}

		if (col.gameObject.name == "DoorTrigger" && !doorClosed) 
		{
			this.closeDoor ();
            Wind.SetActive (true);
			StartCoroutine (SoundFadeOut (bossAmbient, 5.0f, 0.0f));
			outdoorAmbient.Play ();
			outdoorAmbient.loop = true;
			// Starts silent; Update raises the volume while the player is beyond z 25.
			outdoorAmbient.volume = 0.0f;
			doorClosed = true; 
		}


		if (col.gameObject.name == "OutdoorTrigger" && !whiteFadeOnce) 
		{

			StartCoroutine(Gamewon(20f));
            menuNavigatorScript.GameStatus = 3;
            menuNavigatorScript.FadeStatus = true;
            GameObject.Find("WhiteFade").GetComponent<whiteFade>().BeginWhiteFade (10.0f, 10.0f);
			StartCoroutine ("AmbientIntensity");
			StartCoroutine (SoundFadeOut (outdoorAmbient, 5.0f, 15.0f));
			stopIncreasingAmbient = true;
			whiteFadeOnce = true;
        }
	}


    /// <summary>
    /// Leaving any blocker or the door switches the walker from reposing back to walking.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
		if (col.gameObject.name == "BasementCollision") 
		{
			GameObject.Find ("Player").GetComponent<autowalker> ().disableReposing ();
			GameObject.Find ("Player").GetComponent<autowalker> ().enableWalking ();
		}
		if (col.gameObject.name == "OutdoorCollision") {
			GameObject.Find ("Player").GetComponent<autowalker> ().disableReposing ();
			GameObject.Find ("Player").GetComponent<autowalker> ().enableWalking ();
		}
		if (col.gameObject.name == "DoorCollision") {
			GameObject.Find ("Player").GetComponent<autowalker> ().disableReposing ();
			GameObject.Find ("Player").GetComponent<autowalker> ().enableWalking ();
		}
		if (col.gameObject.name == "Door") 
		{
			GameObject.Find ("Player").GetComponent<autowalker> ().disableReposing ();
			GameObject.Find ("Player").GetComponent<autowalker> ().enableWalking ();
		}
    }

    // Update is called once per frame
    void Update () {
        // Resets the body to identity world rotation every frame, whatever its parents do.
        body.transform.rotation = new Quaternion(0f, 0f, 0f, 1f);
        float tempTime = Time.time - elapsedTime;

		// Beyond z 30, the second sun light stays 100 units ahead of the player at height 7.
		if (this.transform.position.z > 30.0f) 
		{
			float x = player.transform.position.x;
			float z = 100.0f + player.transform.position.z;
			Vector3 movementVector = new Vector3 (x, 7.0f, z); 
			sunlight2.transform.position = movementVector;
		}

		// Each frame adds z/250 to the outdoor volume. At z 25 that is 0.1 per frame, so the
		// source reaches full volume in about ten frames.
		if (!stopIncreasingAmbient) 
		{
			if (this.transform.position.z > 25.0f) 
			{
				float temp = this.transform.position.z / 250.0f;
				outdoorAmbient.volume += temp;
			}
		}

        //Increment fire Timer with every Update
        if (fireTimer < fireRate)
        {
            fireTimer += Time.deltaTime;
        }

        //spawns new zombies, if zombies killed is sum up to a mileStone number
        if (mileStones.Contains(zombiesKilled) && !disableRespawn)
        {
            if (isExecuting)
            {
                StartCoroutine("Execute");
                isExecuting = false;
            }
        }
        else
        {
            isExecuting = true;
        }
        
        // This return also skips the boss timer below, so the boss cannot appear while a lock is
        // set.
        if (isReloading)
            return;

     
        if (menuNavigatorScript.gameController == 1)
        {
            if (GvrViewer.Instance.Triggered)
            {
                // lastClickTime is updated after every branch, including ignored presses. Tapping
                // faster than catchTime therefore keeps extending the ignore window. An empty
                // magazine reloads instead of firing.
                if (Time.time - lastClickTime < catchTime) { }
                else if (currentBullets > 0) { Shoot(); }
                else { StartCoroutine(Reload()); }


                lastClickTime = Time.time;
            }
            // Once the survival time passes maxScoreTime, basement audio gives way to boss audio,
            // respawns stop and the boss appears. winOnce limits this to one time.
            if (tempTime >= maxScoreTime && !winOnce)
            {
                StartCoroutine (SoundFadeOut (horrorAmbient, 2.0f, 0.0f));
				StartCoroutine (SoundFadeIn (bossAmbient, 5.0f, true, 0.4f));
                disableRespawn = true;
                spawnBoss();
                GameObject.Find("TextUI").GetComponent<textUI>().BossText();
                winOnce = true;
            }

        }
        else
        {
            //setup raycast 
            Debug.DrawRay(spawnPoint.transform.position, spawnPoint.transform.forward, Color.green);
            RaycastHit hit;
            // The ray reaches 100 units from the gun's spawn point along its forward axis.
            if (Physics.Raycast(spawnPoint.transform.position, spawnPoint.transform.forward, out hit, 100))
            {
                //shoot if zombie detected by ray
                if (hit.collider.name.Contains("zombie") && !isShooting)
                {
                    StartCoroutine("Shoot");
                }
            }
            //Time has reached point
            if (tempTime >= maxScoreTime && !winOnce)
            {
				StartCoroutine (SoundFadeOut (horrorAmbient, 2.0f, 0.0f));
				StartCoroutine (SoundFadeIn (bossAmbient, 5.0f, true, 0.4f));
                disableRespawn = true;
                spawnBoss();
                GameObject.Find("TextUI").GetComponent<textUI>().BossText();
                winOnce = true;
            }
        }
    }


}
