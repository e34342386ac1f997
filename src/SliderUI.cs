/*
 * Forwards a Unity Slider's value changes to the onValueChange delegate while enabled, and exposes
 * the slider value for reading and writing.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void OnFloatValue(float value);
public class SliderUI : MonoBehaviour
{
    public OnFloatValue onValueChange;
    [SerializeField]    private Slider _component;


    /// <summary>
    /// Writing value goes through Slider.value, which raises onValueChanged when the value actually
    /// changes, so subscribers also hear changes made from code.
    /// </summary>
    public float value { get { return _component.value; } set { _component.value = value; } }


    private void Reset()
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
        if(onValueChange != null)
        {
            onValueChange(value);
        }
    }
}
