/*
 * Scene UI root: it registers itself and its main, pause, death and escape panels in the Game
 * registry for its lifetime and exposes the canvas. On enable it plays a timed message that fades
 * in, holds and fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    [Header("Main")]
    [SerializeField] private Canvas _canvas;

    [Header("Panels")]
    [SerializeField] private MainPanel _mainPanel;
    [SerializeField] private PausePanel _pausePanel;
    [SerializeField] private DeathPanel _deathPanel;
    [SerializeField] private EscapePanel _escapedPanel;

    [Header("Message")]
    [SerializeField] private CanvasGroup _messageGroup;

    public Canvas canvas { get { return _canvas; } }

    private void Awake()
    {
        Game.Add(this);
        Game.Add(_mainPanel);
        Game.Add(_pausePanel);
        Game.Add(_deathPanel);
        Game.Add(_escapedPanel);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
        Game.Remove(_mainPanel);
        Game.Remove(_pausePanel);
        Game.Remove(_deathPanel);
        Game.Remove(_escapedPanel);
    }

    private void OnEnable()
    {
        Message(1f, 0f);
    }

    void Message(float duration, float delay)
    {
        StartCoroutine(MessageCo(duration, delay));
    }

    IEnumerator MessageCo(float duration, float delay)
    {
        // This uses scaled time, so a zero time scale stalls the message.
        yield return new WaitForSeconds(delay);

        float fadeIn = 0.5f;
        float fadeOut = 1f;

        // A local copy drives the fades, and the group alpha is set from it.
        float alpha = 0f;

        _messageGroup.alpha = alpha;

        while (_messageGroup.alpha < 1f)
        {
            // A rate of 1/fadeIn is 2 per second, so Message(1f, 0f) reaches full alpha at 0.5 s,
            // holds until 1.5 s and is gone at 2.5 s.
            alpha = Mathf.MoveTowards(alpha, 1f, Time.deltaTime / fadeIn);
            _messageGroup.alpha = alpha;
            yield return null;
        }

        yield return new WaitForSeconds(duration);

        while (_messageGroup.alpha > 0f)
        {
            alpha = Mathf.MoveTowards(alpha, 0f, Time.deltaTime / fadeOut);
            _messageGroup.alpha = alpha;
            yield return null;
        }
    }
}
