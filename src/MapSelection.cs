/*
 * Map selection panel that fades in on enable and opens the Settings panel from its settings
 * button, binding that handler only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSelection : Panel
{
    [Header("Menu")]
    [SerializeField] private ButtonUI _settingsButtons;
    [SerializeField] private Settings _settings;

    private void OnEnable()
    {
        BindButtons(true);
        FadeIn();
    }

    private void OnDisable()
    {
        BindButtons(false);
    }

    private void BindButtons(bool bind)
    {
        if (bind)
        {
            _settingsButtons.onClick += Settings;
        }
        else
        {
            _settingsButtons.onClick -= Settings;
        }
    }

    private void Settings()
    {
        _settings.SetActive(true);
    }
}
