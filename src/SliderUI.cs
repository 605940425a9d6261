/*
 * Wraps a Unity Slider and re-raises its value changes through the onValueChange delegate, but
 * only while this component is enabled; value reads and writes the slider directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderUI : MonoBehaviour
{
    public OnFloatValue onValueChange;

    [SerializeField] private Slider _component;

    public float value
    {
        get
        {
            return _component.value;
        }
        set
        {
            _component.value = value;
        }
    }

    void Reset()
    {
        _component = GetComponent<Slider>();
    }

    private void OnEnable()
    {
        _component.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnDisable()
    {
        _component.onValueChanged.RemoveListener(OnValueChanged);
    }

    private void OnValueChanged(float value)
    {
        // With no subscribers the change is dropped.
        if (onValueChange != null)
        {
            onValueChange(value);
        }
    }
}
