/*
 * Shows a tag toggle whose on or off state persists in OPrefs under "LogTag_" plus the tag. Setup
 * stores 1 for a tag with no saved key, so new tags start on. OnClick flips the state and saves
 * it, and inactive tags are dimmed to 0.55 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogTag : MonoBehaviour {

    public string tagName;
    public Text tagField;
    public bool active = true;
    public CanvasGroup group;

    public void Setup(string tag){
        if (!OPrefs.HasKey("LogTag_" + tag))
        {
            OPrefs.SetInt("LogTag_" + tag, 1);
        }

        active = OPrefs.GetInt("LogTag_" + tag) == 1;
        group.alpha = active ? 1 : 0.55f;

        tagName = tag;
        tagField.text = tagName;
        gameObject.name = "Log Tag \"" + tag + "\"";
    }

    public void OnClick()
    {
        active = !active;
        group.alpha = active ? 1 : 0.55f;
        OPrefs.SetInt("LogTag_" + tagName, active ? 1 : 0);
    }
}
