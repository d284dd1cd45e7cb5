using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Links a UI Toggle to an integer in PlayerPrefs, shown as a bool, and tells listeners when it
/// changes.
/// </summary>
public class PlayerPrefsToggle : MonoBehaviour {

    /// <summary>
    /// Name of PlayerPref value.
    /// </summary>
    public string pref;

    /// <summary>
    /// The default value.
    /// </summary>
    public int defaultValue;

    /// <summary>
    /// On change event. Uses pref string as value.
    /// </summary>
    public delegate void PlayerPrefChanged(string pref);
    public static event PlayerPrefChanged OnPlayerPrefChanged;

    Toggle toggle;

    void Awake()
    {
        toggle = GetComponent<Toggle>();
        // Reads the saved value when the object wakes, using defaultValue if the key has never
        // been set.
        toggle.isOn = Utils.intToBool(PlayerPrefs.GetInt(pref, defaultValue));
    }

    /// <summary>
    /// Raises the toggle event.
    /// </summary>
    public void OnToggle()
    {
        // Only the saved value is written here; listeners read it again using the pref name passed
        // to them.
        PlayerPrefs.SetInt(pref, Utils.boolToInt(toggle.isOn));

        if (OnPlayerPrefChanged != null)
            OnPlayerPrefChanged(pref);
    }
}
