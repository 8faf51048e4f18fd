/*
 * Tests the game's menu by running it as a player would. The Play constructor starts the host with
 * status 1 and default settings, and Menu restarts it with another status and fade flag. Each fact
 * then sends text commands such as "wait" and "click" and checks scene objects, lighting, fog,
 * audio sources and the text the host returns. Most checks depend on elapsed time, so the wait
 * lengths must stay in step with the menu's own timers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	// The menu as the game starts it with that status
	static void Menu (int status, bool fade) {
		// The statics are set before Host.Start so the restarted menu reads them, and the short
		// wait lets its first frames run.
		menuNavigatorScript.GameStatus = status;
		menuNavigatorScript.FadeStatus = fade;
		Host.Start ();
		Do ("wait 0.1");
	}

	static Renderer[] Room () {
		// Takes the first six children of "Room" in child order; later checks treat index 0 apart
		// from indexes 1 to 5.
		return Enumerable.Range (0, 6).Select (i => GameObject.Find ("Room").transform.GetChild (i).GetComponent<Renderer> ()).ToArray ();
	}

	static GameObject PlayChild (int index) {
		return GameObject.Find ("Play").transform.GetChild (index).gameObject;
	}

	static AudioSource Music (int index) {
		// The index selects an AudioSource by its order among the components on "Player"; the
		// facts use indexes 0 to 6.
		return GameObject.Find ("Player").GetComponents<AudioSource> ()[index];
	}

	static int Balls () {
		return All ("BonceyBall").Length;
	}

	[Fact]
	public void FirstStartShowsTheMenu () {
		Do ("wait 0.1");
		Light light = Find<Light> ("RoomLight");
		// Comparing tuples checks range, intensity and colour in one assertion.
		Assert.Equal ((10f, 3f, Color.white), (light.range, light.intensity, light.color));
		Assert.All (Room (), part => Assert.Equal (("menuMaterial", 0), (part.material.name, part.gameObject.layer)));
		Assert.True (PlayChild (0).activeSelf);
		Assert.False (PlayChild (1).activeSelf);
		Assert.True (Music (0).isPlaying);
		Assert.EndsWith ("| Enter Bunker", Do ("wait 15"));
		Assert.Equal (1f, Music (0).volume);
		Assert.Equal (0f, GUI.color.a);
	}

	[Fact]
	public void MenuAfterLosing () {
		Menu (2, false);
		Light light = Find<Light> ("RoomLight");
		Assert.Equal ((4f, 5f, Color.red), (light.range, light.intensity, light.color));
		// With status 2, room parts 1 to 5 switch to blackMaterial on layer 26, while part 0 keeps
		// menuMaterial on layer 0.
		Assert.All (Room ().Skip (1), part => Assert.Equal (("blackMaterial", 26), (part.material.name, part.gameObject.layer)));
		Assert.Equal (("menuMaterial", 0), (Room ()[0].material.name, Room ()[0].gameObject.layer));
		Assert.True (PlayChild (2).activeSelf);
		Assert.EndsWith ("| You died | Try Again?", Do ("wait 0.1"));
		Assert.Equal ((true, FogMode.Linear, 0.1f, 1.5f), (RenderSettings.fog, RenderSettings.fogMode, RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));
		Assert.True (Music (1).isPlaying);
	}

	[Fact]
	public void MenuAfterWinning () {
		Menu (3, true);
		Assert.All (Room (), part => Assert.Equal ("whiteMaterial", part.material.name));
		Assert.EndsWith ("| You escaped | Play Again?", Do ("wait 0.1"));
		Image white = Find<Image> ("WhiteFade");
		// The white fade starts mostly opaque; by the check about 4.5 s later its alpha is below
		// 0.01.
		Assert.InRange (white.color.a, 0.8f, 1f);
		Assert.False (Music (2).isPlaying);
		// The colours are captured before the wait, so the checks after the 0.4 s wait show that
		// both changed.
		Color wall = Room ()[1].material.color, text = PlayChild (3).GetComponent<Text> ().color;
		Do ("wait 0.4");
		Assert.True (Music (2).isPlaying);
		Assert.NotEqual (wall, Room ()[1].material.color);
		Assert.NotEqual (text, PlayChild (3).GetComponent<Text> ().color);
		// There are two balls 0.5 s after start and 9 to 11 balls about 14 s later.
		Assert.Equal (2, Balls ());
		Do ("wait 4");
		Assert.InRange (white.color.a, 0f, 0.01f);
		Do ("wait 10");
		Assert.InRange (Balls (), 9, 11);
	}

	[Fact]
	public void StartGameFromFirstStart () {
		Do ("wait 11");
		Do ("click startGame");
		Assert.False (PlayChild (0).activeSelf);
		Assert.True (PlayChild (1).activeSelf);
		Light light = Find<Light> ("RoomLight");
		Assert.Equal ((5f, Color.red), (light.intensity, light.color));
		Assert.True (Music (4).isPlaying);
		Assert.False (Music (0).isPlaying);
		Do ("wait 0.9");
		Assert.Equal (0f, GUI.color.a);
		Do ("wait 0.5");
		Assert.True (GUI.color.a > 0f);
		// The light is reset to white before the second click, so an unchanged colour shows that
		// the repeated click did not re-run the start effects.
		light.color = Color.white;
		Do ("click startGame");
		Assert.Equal (Color.white, light.color);
		// The scene change shows in the returned text: "Menu" appears within 3.4 s, then the level
		// name follows 0.2 s later.
		Assert.Contains ("Menu", Do ("wait 3.4"));
		Assert.Contains ("VirtuelZombieSlayer", Do ("wait 0.2"));
	}

	[Fact]
	public void StartGameAfterLosing () {
		Menu (2, false);
		Do ("click startGame");
		Assert.False (RenderSettings.fog);
		Assert.True (Music (5).isPlaying);
		Assert.False (Music (1).isPlaying);
		Assert.All (new[] { "Play", "Settings", "Help", "Credit" }, name => Assert.Null (GameObject.Find (name)));
		Assert.False (Music (6).isPlaying);
		Do ("wait 0.5");
		Assert.True (Music (6).isPlaying);
		GameObject zombie1 = GameObject.Find ("zombie1");
		Assert.True (zombie1.GetComponent<Animation> ().IsPlaying ("walk"));
		Do ("wait 3");
		// Within 3.5 s of starting, the zombie has walked to a z between 1.5 and 1.6 and its
		// animation has stopped.
		Assert.InRange (zombie1.transform.position.z, 1.5f, 1.6f);
		Assert.False (zombie1.GetComponent<Animation> ().isPlaying);
		Assert.Contains ("Menu", Do ("wait 2.4"));
		Assert.Contains ("VirtuelZombieSlayer", Do ("wait 0.2"));
	}

	[Fact]
	public void StartGameAfterWinning () {
		Menu (3, true);
		Do ("wait 1");
		Do ("click startGame");
		Assert.All (Room (), part => Assert.Equal ("menuMaterial", part.material.name));
		Assert.Equal (0, Balls ());
		Assert.False (menuNavigatorScript.FadeStatus);
		Image white = Find<Image> ("WhiteFade");
		Do ("wait 1.9");
		Assert.Equal (255f, white.color.r);
		Do ("wait 1");
		Assert.Equal ((0f, 0f, 0f), (white.color.r, white.color.g, white.color.b));
		Assert.InRange (white.color.a, 0.3f, 0.7f);
		Assert.Contains ("Menu", Do ("wait 1.9"));
		Assert.Contains ("VirtuelZombieSlayer", Do ("wait 0.2"));
	}

	[Fact]
	public void SettingsReachTheLevel () {
		Do ("click changeGameDifficulty 3");
		Do ("click changeGameFps true");
		Do ("click changeGameAmmoUI false");
		Do ("click changeGameController 2");
		Do ("click changeGameVibration false");
		EnterLevel ();
		// The settings are clicked at the menu and checked inside the level, which EnterLevel
		// reaches 6 s after the click.
		Assert.Contains ("Surrive for 5 minutes", Do ("wait 4.5"));
		Assert.NotNull (GameObject.Find ("GvrFPSCanvas"));
		Assert.Null (GameObject.Find ("AmmoCounter"));
		Do ("trigger");
		Assert.Equal (12, playerScript.currentBullets);
		// with the counter off and no vibration, a zombie still kills the player
		int vibrations = Handheld.vibrations;
		Do ("wait 40");
		Assert.Equal (vibrations, Handheld.vibrations);
		// After 40 s the game has ended as a loss and set status 2, the same status the losing
		// menu uses.
		Assert.Equal (2, menuNavigatorScript.GameStatus);
		Assert.EndsWith ("Try Again?", Do ("wait 13"));
	}

	[Fact]
	public void NavigatorLoadsScenesAndQuits () {
		Do ("click changelevel VirtuelZombieSlayer");
		Assert.Equal ("VirtuelZombieSlayer", Engine.sceneName);
		Host.Start ();
		// Host.Start returns the host to the menu between steps, so each navigator command runs
		// from the same state.
		Do ("click changeScene 1");
		Assert.Equal ("VirtuelZombieSlayer", Engine.sceneName);
		Host.Start ();
		Do ("click Exit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void ButtonSoundAndOneMoreBall () {
		Do ("click btnSound");
		Assert.True (Music (3).isPlaying);
		Do ("click BouncyBall");
		Do ("wait 0.4");
		Assert.Equal (0, Balls ());
		Do ("wait 0.1");
		// The extra ball appears between 0.4 s and 0.5 s after the click.
		Assert.Equal (1, Balls ());
	}
}
