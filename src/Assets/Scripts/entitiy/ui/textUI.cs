/*
 * Shows a red objective line parented to the camera, fading in and out. At start it shows the
 * survival time for the chosen difficulty, and BossText later replaces it with the boss message.
 * Each fade-in and fade-out runs as its own coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 
[RequireComponent(typeof(Text))]
public class textUI : MonoBehaviour {

	/// <summary>
	/// Read from the menu script when the component is created, before Start runs.
	/// </summary>
	private int difficulty = menuNavigatorScript.difficulty;

    const string textFormat = "Surrive for {0} minutes";

    int minutes;

    Text textField;

    void Awake()
    {
        textField = GetComponent<Text>();
    }

    /// <summary>
    /// This is the timer of the level. 
    /// Different timer for each difficulty.
    /// </summary>

    public Camera cam;

    void Start()
    {
        if (cam == null)
        { 
            cam = Camera.main; 
        }

        if (cam != null)
        {
            // Parenting to the camera while keeping the world position makes the text move with
            // the view.
            transform.SetParent(cam.GetComponent<Transform>(), true);  
        }

        // 2, 3 and 5 minutes match playerScript's boss times of 120, 180 and 300 s.
        switch (difficulty)
        {
            case 1:
                minutes = 2;
                break;
            case 2:
                minutes = 3;
                break;
            case 3:
                minutes = 5;
                break;
        }


        // Alpha 0, so the text starts invisible.
        textField.color = new Color(255, 0, 0, 0);
        textField.text = string.Format(textFormat, minutes);
        Fade();
    }

    public void BossText()
    {
        textField.text = "    Defeat The Boss";
        Fade();

    }
    /// <summary>
    /// FadeIn begins at 2 s and FadeOut at 5 s. Each changes alpha by deltaTime per frame, so each
    /// takes about 1 s.
    /// </summary>
    void Fade()
    {
        StartCoroutine("FadeIn");
        StartCoroutine("FadeOut");
    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(2.0f);
        for (float f = 0f; f <= 1; f += Time.deltaTime)
        {
            textField.color = new Color(255, 0, 0, f);
            yield return null;
        }
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(5.0f);
        for (float f = 1f; f >= 0; f -= Time.deltaTime)
        {
            textField.color = new Color(255, 0, 0, f);
            yield return null;
        }
    }

}
