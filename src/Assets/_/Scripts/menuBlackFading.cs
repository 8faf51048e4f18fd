/*
 * Draws the same full-screen black fade as blackFading, but stays off for its whole life if
 * menuNavigatorScript.FadeStatus was true at Start. menuScript calls BeginBlackFade(1) on it to
 * darken the screen before a scene load.
 */
using UnityEngine;

[RequireComponent(typeof(Texture2D))]
public class menuBlackFading : MonoBehaviour {

    public Texture2D blackTexture;
    private bool fadeStatus;
    public float fadeSpeed;
    private int drawDepth;
    private float alpha;
    private int fadeDir;

    // Use this for initialization
    private void Start () {
        // Read once, so changing FadeStatus later does not affect this instance.
        fadeStatus = menuNavigatorScript.FadeStatus;
        fadeSpeed = 0.1f;
        drawDepth = -1000;
        alpha = 1.0f;
        fadeDir = -1;

        if (fadeStatus) {
            return;
        } else {
            BeginBlackFade(-1);
        }
    }

    private void OnGUI () {
        // Returning before the draw leaves the screen unfaded for as long as the flag was set at
        // Start.
        if (fadeStatus) {
            return;
        } else {
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);

            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            GUI.depth = drawDepth;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackTexture); 
        }
    }

    public float BeginBlackFade (int direction) {
        fadeDir = direction;
        return fadeSpeed;
    }
}
