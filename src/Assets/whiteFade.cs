using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent (typeof(Image))]
//Handles the white fogging
public class whiteFade : MonoBehaviour {
	//Image variable for the alpha
	private Image white;
	public Camera cam;
	//Saves if fogging happened (true)
	private bool fadeStatus;

	void Awake(){
		white = GetComponent<Image> ();
	}

	// Use this for initialization
	void Start () {
        // The menu flag is read only once. When it is true, an earlier fade has already covered
        // the screen, so this scene starts fully covered.
        fadeStatus = menuNavigatorScript.FadeStatus;
		if (cam == null)
		{
			//get camera
			cam = Camera.main;
		}
		// The overlay keeps its world position and then follows the camera. With no camera it
		// stays where it is.
		if (cam != null)
			//attach this object to camera
			transform.SetParent (cam.GetComponent<Transform> (), true);

		//Wenn true hat schon ein Fade/Fogging stattgfunden und die neue Scene wird ohne Fading gestartet
		if (fadeStatus) {
			white.color = new Color (255f, 255f, 255f, 1f);
		} else {
			white.color = new Color (255f, 255f, 255f, 0f);
		}

	}

	/// <summary>
	/// Running fades are not stopped, so overlapping calls all write the colour every frame.
	/// </summary>
	public void BeginWhiteFade(float delay, float aTime) {
		StartCoroutine (FadeTo (delay, aTime));

	}

	public void BeginWhiteFadeOut(float delay, float aTime) {
		StartCoroutine (FadeFrom (delay, aTime));
	}

	public void BeginWhiteFadeToBlack(float delay, float aTime) {
		StartCoroutine (FadeToBlack (delay, aTime));
	}

	IEnumerator FadeToBlack(float delay, float aTime) {
		yield return new WaitForSeconds (delay);
		white.color = new Color(0f, 0f, 0f, 0f);
		float alpha = 0f;
		for (float i = 0f; i < 1f; i += Time.deltaTime / aTime) {

			Color newColor = new Color(0f, 0f, 0f, Mathf.Lerp(alpha, 1f, i));
			white.color = newColor;
			yield return null;
		}
	}

    IEnumerator FadeTo(float delay, float aTime) {
		yield return new WaitForSeconds (delay);
		//alpha wird genommen, damit der Fade Effekt der von der Drehung ist nahtlos weiterläuft
		float alpha = white.color.a;
        // aTime must be above zero. i grows by deltaTime/aTime each frame, so a 2 s fade at 60 fps
        // takes about 120 frames.
        for (float i = 0f; i < 1f; i += Time.deltaTime / aTime) {
            
			Color newColor = new Color(255f, 255f, 255f, Mathf.Lerp(alpha, 1f, i));
            white.color = newColor;
            yield return null;
        }
    }

    IEnumerator FadeFrom(float delay, float aTime) {
		yield return new WaitForSeconds (delay);
		white.color = new Color(255f, 255f, 255f, 255f);
		//start bei 1f damit der Fading Effekt ausläuft und nicht wieder schlagartig zu 1f wird
        for (float i = 1f; i > 0f; i -= Time.deltaTime / aTime) {
            
			Color newColor = new Color (255f, 255f, 255f, Mathf.Lerp(0, 1f, i));
            white.color = newColor;
            yield return null;
        }
    }

        
  
}
