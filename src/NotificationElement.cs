/*
 * One notification entry whose new badge follows a Data flag stored under its notification name.
 * Clicking opens the link, clears that flag, makes the manager recount and refreshes the badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationElement : MonoBehaviour
{
    [SerializeField] private string _link;
    [SerializeField] private string _notificationName;
    [SerializeField] private Image _newImage;
    [SerializeField] private ButtonUI _button;

    public Notifications manager { get; set; }

    private void OnEnable()
    {
        _newImage.gameObject.SetActive(New());
        _button.onClick += Button;
    }

    private void OnDisable()
    {
        _button.onClick -= Button;
    }

    void Button()
    {
        Application.OpenURL(_link);
        New(false);
        // Notifications.UpdateView sets manager; its recount hides the counter once no entries are
        // new.
        manager.UpdateView();
        _newImage.gameObject.SetActive(New());
    }

    public bool New()
    {
        return Data.GetNotification(_notificationName);
    }

    public void New(bool value)
    {
        Data.SetNotification(_notificationName, value);
    }
}
