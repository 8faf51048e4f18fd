using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ammoUI : MonoBehaviour {

    const string textFormat = "{0}/{1}";

    Text textField;

    void Awake()
    {
        textField = GetComponent<Text>();
    }

    /// <summary>
    /// Shows the bullets in the magazine and the bullets per magazine.
    /// </summary>
    void Update()
    {
        textField.text = string.Format(textFormat, playerScript.ammoui_currentbullets, playerScript.ammoui_totalbullets);
    }

}
