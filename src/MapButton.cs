/*
 * Map entry button named after its GameObject. In the editor the label mirrors the name. The
 * button is interactable only when Data.GetMap(name) returns true, and clicking loads the scene
 * with that name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapButton : MonoBehaviour
{
    [SerializeField] private Text _text;
    [SerializeField] private ButtonUI _button;

    void Reset()
    {
        _text = GetComponentInChildren<Text>();
        _button = GetComponentInChildren<ButtonUI>();

        _text.text = name;
    }

    void OnValidate()
    {
        _text.text = name;
    }

    private void OnEnable()
    {
        _button.interactable = Data.GetMap(name);
        _button.onClick += Load;
    }

    private void OnDisable()
    {
        _button.onClick -= Load;
    }

    void Load()
    {
        Game.Load(name);
    }
}
