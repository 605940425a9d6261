/*
 * Settings panel: on enable it copies stored values from Data into the music, sound-effect and
 * sensitivity sliders, optionally fades in, and binds its close button and sliders until disabled.
 * Each slider change is written back to Data and then passed on to the audio system or the current
 * Player.
 */
using UnityEngine;

public class Settings : Panel
{
    [Header("Settings")]
    [SerializeField] private bool _autoFadeIn;
    [SerializeField] private ButtonUI _close;

    [Header("Music & Sfx")]
    [SerializeField] private SliderUI _music;
    [SerializeField] private SliderUI _sfx;

    [Header("Mouse Sensitivity")]
    [SerializeField] private SliderUI _sensitiviyX;
    [SerializeField] private SliderUI _sensitiviyY;

    private void OnEnable()
    {
        // Sliders are filled before their handlers are bound, so any change events this fires do
        // not rewrite Data or call the audio system.
        InitializeSliders();
        if (_autoFadeIn)
        {
            FadeIn();
        }
        Bind(true);
        BindSliders(true);
    }

    private void OnDisable()
    {
        Bind(false);
        BindSliders(false);
    }

    private void Bind(bool bind)
    {
        // The close button is optional; without one, nothing here closes the panel.
        if (null == _close)
        {
            return;
        }

        if (bind)
        {
            _close.onClick += Close;
        }
        else
        {
            _close.onClick -= Close;
        }
    }

    private void Close()
    {
        SetActive(false);
    }

    private void InitializeSliders()
    {
        _music.value = Data.music;
        _sfx.value = Data.sfx;
        _sensitiviyX.value = Data.sensitivityX;
        _sensitiviyY.value = Data.sensitivityY;
    }

    /// <summary>
    /// Unbinding on disable keeps repeated openings from stacking handlers.
    /// </summary>
    private void BindSliders(bool bind)
    {
        if (bind)
        {
            _music.onValueChange += OnMusicChanged;
            _sfx.onValueChange += OnSFXChanged;
            _sensitiviyX.onValueChange += OnSensitivityX;
            _sensitiviyY.onValueChange += OnSensitivityY;
        }
        else
        {
            _music.onValueChange -= OnMusicChanged;
            _sfx.onValueChange -= OnSFXChanged;
            _sensitiviyX.onValueChange -= OnSensitivityX;
            _sensitiviyY.onValueChange -= OnSensitivityY;
        }
    }

    private void OnMusicChanged(float value)
    {
        Data.music = value;
        AudioSystem.UpdateMusicVolume();
    }
    private void OnSFXChanged(float value)
    {
        Data.sfx = value;
        AudioSystem.UpdateSFXVolume();
    }

    private void OnSensitivityX(float value)
    {
        Data.sensitivityX = value;
        UpdateSensitivity();
    }

    private void OnSensitivityY(float value)
    {
        Data.sensitivityY = value;
        UpdateSensitivity();
    }

    private void UpdateSensitivity()
    {
        Player player = Game.Get<Player>();
        // When no Player is returned, the new sensitivity is only stored in Data.
        if (null == player)
        {
            return;
        }
        player.UpdateSensitivity();
    }
}
