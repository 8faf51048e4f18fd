/*
 * Draws a full-screen black texture whose alpha moves toward 0 or 1 on every GUI call, fading the
 * scene in from or out to black.
 */
using UnityEngine;

[RequireComponent(typeof(Texture2D))]
public class blackFading : MonoBehaviour {
    public Texture2D blackTexture;
    public float fadeSpeed;
    private int drawDepth;
    private float alpha;
    private int fadeDir;

    // Use this for initialization
    private void Start () {
        fadeSpeed = 0.1f;
        drawDepth = -1000;
        alpha = 1.0f;
        // Starts fully black and fading out, so the scene opens from black.
        fadeDir = -1;
    }

    private void OnGUI () {
        // Alpha changes by fadeSpeed × deltaTime per call, so at 0.1 ten seconds of accumulated
        // deltaTime take it from 1 to 0. Clamp01 then holds it there.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackTexture); 
    }

    /// <summary>
    /// A direction of -1 clears the screen and 1 darkens it. The current speed is returned.
    /// </summary>
    public float BeginBlackFade (int direction) {
        fadeDir = direction;
        return fadeSpeed;
    }

    private void OnLevelWasLoaded () {
        BeginBlackFade(-1);
    }
}
