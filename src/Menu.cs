/*
 * Main menu panel: enabling it fades it in, binds the settings and play buttons, and starts two
 * self-restarting coroutines that shake and flicker the title at random intervals. Each coroutine
 * ends by starting a fresh copy of itself. Unity stops coroutines when the GameObject is
 * deactivated, so OnEnable starts a new chain each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Menu : Panel
{
    [Header("Menu")]
    [SerializeField] private RectTransform _titleTransform;
    [SerializeField] private Text _title;
    [SerializeField] private ButtonUI _settingsButtons;
    [SerializeField] private ButtonUI _play;
    [SerializeField] private Settings _settings;

    private void OnEnable()
    {
        Shake();
        Flicker();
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
            _play.onClick += Play;
        }
        else
        {
            _settingsButtons.onClick -= Settings;
            _play.onClick -= Play;
        }
    }

    private void Settings()
    {
        _settings.SetActive(true);
    }

    private void Play()
    {
        Game.Load("Map Selection");
    }

    private void Shake()
    {
        StartCoroutine(ShakeCoroutine());
    }

    IEnumerator ShakeCoroutine()
    {
        // Integer Random.Range excludes its maximum, giving 1 to 3 shakes after a wait of 1 to 4
        // whole seconds.
        int count = Random.Range(1, 4);
        yield return new WaitForSeconds(Random.Range(1, 5));
        for (int i = 0; i < count; i++)
        {
            // Shake is not tied to the loop's end, so a burst first completes the last one, which
            // puts the title back before the next shake starts from there.
            _titleTransform.DOComplete();
            // Each shake lasts 0.25 s with strength 10 and vibrato 10 and fades out, with gaps of
            // 0.1 to 0.25 s.
            _titleTransform.DOShakePosition(0.25f, 10f, 10, 90f, false, true);
            yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));
        }
        Shake();
    }

    private void Flicker()
    {
        StartCoroutine(FlickerCoroutine());
    }

    IEnumerator FlickerCoroutine()
    {
        int count = Random.Range(1, 4);
        yield return new WaitForSeconds(Random.Range(1, 5));
        for (int i = 0; i < count; i++)
        {
            _title.enabled = !_title.enabled;
            yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));
        }
        // An odd toggle count leaves the title hidden; for example, 3 toggles go off, on, off, so
        // the burst forces it back on.
        _title.enabled = true;
        Flicker();
    }
}
