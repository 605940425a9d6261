/*
 * Notifications panel that fades in when enabled and deactivates itself from its close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationsPanel : Panel
{
    [Header("Notifications")]
    [SerializeField] private ButtonUI _close;

    private void OnEnable()
    {
        FadeIn();
        _close.onClick += Close;
    }

    private void OnDisable()
    {
        _close.onClick -= Close;
    }

    private void Close()
    {
        SetActive(false);
    }
}
