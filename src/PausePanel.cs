/*
 * Pause panel, registered in the Game registry for its lifetime, that sets Game.pause while
 * enabled, clears it when disabled and fades in on enable. Resume hides it and shows the MainPanel
 * again, menu loads the "Menu" scene and restart reloads the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : Panel
{
    [Header("Buttons")]
    [SerializeField] private ButtonUI _resume;
    [SerializeField] private ButtonUI _menu;
    [SerializeField] private ButtonUI _restart;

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
        Game.pause = true;
        BindButtons(true);
        FadeIn();
    }

    private void OnDisable()
    {
        Game.pause = false;
        BindButtons(false);
    }

    private void BindButtons(bool bind)
    {
        if (bind)
        {
            _resume.onClick += Close;
            _menu.onClick += Menu;
            _restart.onClick += Restart;
        }
        else
        {
            _resume.onClick -= Close;
            _menu.onClick -= Menu;
            _restart.onClick -= Restart;
        }
    }

    private void Close()
    {
        // Hiding this first clears Game.pause before the HUD comes back.
        SetActive(false);
        Game.Get<MainPanel>().SetActive(true);
    }

    private void Menu()
    {
        Game.Load("Menu");
    }

    private void Restart()
    {
        Game.ReloadLevel();
    }
}
