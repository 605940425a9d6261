/*
 * Notification counter: it counts the entries under the panel whose new flag is set, shows that
 * count in a badge and opens the panel from its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notifications : MonoBehaviour
{
    NotificationElement[] elements;

    [SerializeField] private Image _circle;
    [SerializeField] private Text _text;
    [SerializeField] private ButtonUI _button;
    [SerializeField] private NotificationsPanel _panel;
    public int count { get; protected set; }


    private void OnEnable()
    {
        UpdateView();
        _button.onClick += OpenPanel;
    }

    private void OnDisable()
    {
        _button.onClick -= OpenPanel;
    }

    public void UpdateView()
    {
        // Entries are fetched again on every call, inactive ones included, and each gets this as
        // manager. For example, 2 new of 3 shows "2", while 0 hides the badge and disables the
        // button.
        GetElements();
        count = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].manager = this;
            if (elements[i].New())
            {
                count++;
            }
        }
        _circle.gameObject.SetActive(count > 0);
        _text.text = count.ToString();
        _button.interactable = count > 0;
    }

    private void OpenPanel()
    {
        _panel.SetActive(true);
    }

    void GetElements()
    {
        elements = _panel.GetComponentsInChildren<NotificationElement>(true);
    }
}
