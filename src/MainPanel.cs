/*
 * In-game HUD panel that registers itself in the Game registry for its lifetime and exposes its
 * text, action button, two joysticks and HUD image to other code. While enabled, its pause button
 * hides the HUD and shows the PausePanel, whose enabling sets the pause flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : EntityGameObject
{
    [SerializeField] private ButtonUI _pause;
    [SerializeField] private Text _objectKey;
    [SerializeField] private ButtonUI _action;
    [SerializeField] private Joystick _joystickLeft;
    [SerializeField] private Joystick _joystickRight;
    [SerializeField] private Image _hud;
    public Text objectKey { get { return _objectKey; } }
    public ButtonUI action { get { return _action; } }
    public Joystick joystickLeft { get { return _joystickLeft; } }
    public Joystick joystickRight { get { return _joystickRight; } }
    public Image hud { get { return _hud; } }

    private void Awake()
    {
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }

    private void OnEnable()
    {
        BindButtons(true);
    }

    private void OnDisable()
    {
        BindButtons(false);
    }

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps one Pause handler attached however
    /// often the panel toggles.
    /// </summary>
    private void BindButtons(bool bind)
    {
        if (bind)
        {
            _pause.onClick += Pause;
        }
        else
        {
            _pause.onClick -= Pause;
        }
    }

    private void Pause()
    {
        SetActive(false);
        Game.Get<PausePanel>().SetActive(true);
    }
}
