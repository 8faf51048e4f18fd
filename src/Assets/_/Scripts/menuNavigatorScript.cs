/*
 * Holds game settings as static fields so they outlive scene loads, each behind a differently
 * named property that reads and writes it directly, and offers scene changes and quitting.
 * menuScript writes these values from the menu and reads GameStatus and FadeStatus; autowalker
 * reads gameController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuNavigatorScript : MonoBehaviour {

    public static bool vibrationEnabled = true;
    public static bool uiFPS;
    public static bool uiAmmo = true;
    public static bool fadingStatus;
    public static int gameControllerOfChoice = 1;
    public static int gameDifficulty = 2;
    /// <summary>
    /// The values 1, 2 and 3 select the start, lost and won room setups in menuScript; any other
    /// value sets nothing up there.
    /// </summary>
    public static int gameStatus = 1;

    //Define different gameController. ( 0 = default, 1 = cardboard, 2 = ios phone)
    public static int gameController {
        get {
            return gameControllerOfChoice;
        } set {
            gameControllerOfChoice = value;
        }
    }

    public static int difficulty {
        get {
            return gameDifficulty;
        } set {
            gameDifficulty = value;
        }
    }

    public static int GameStatus {
        get {
            return gameStatus;
        } set {
            gameStatus = value;
        }
    }

    public static bool FadeStatus {
        get {
            return fadingStatus;
        } set {
            fadingStatus = value;
        }
    }

    public static bool Vibration {
        get {
            return vibrationEnabled;
        } set {
            vibrationEnabled = value;
        }
    }


    public static bool ShowFps {
        get {
            return uiFPS;
        }
        set {
            uiFPS = value;
        }
    }


    public static bool AmmoCounter {
        get {
            return uiAmmo;
        }
        set {
            uiAmmo = value;
        }
    }


    /// <summary>
    /// Loads the scene by build index, while changelevel loads it by scene name.
    /// </summary>
    public void changeScene(int lvl) {
        SceneManager.LoadScene(lvl);
    }

    public void changelevel(string Name) {
        SceneManager.LoadScene(Name);
    }

    /// <summary>
    /// Application.Quit has no effect inside the editor.
    /// </summary>
    public void Exit() {
        Application.Quit();
    }
}
