/*
 * Wraps a Unity Button so other scripts can subscribe to plain C# delegates. While the object is
 * enabled, the Button's click event is forwarded to onClick. Pointer enter and exit show and hide
 * an optional icon. Pointer down sets a pressed flag, so Update calls onPress every frame until
 * pointer up, and it also plays an optional one-shot sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public delegate void OnClick();
public class ButtonUI : EntityGameObject, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public OnClick onClick;
    public OnClick onPress;
    [SerializeField]    protected Button buttonComponent;
    [SerializeField]    protected Image icon;
    [SerializeField]    protected AudioClip clip;

    private bool press;
    private AudioPoint sfx;

    public bool interactable { get { return buttonComponent.interactable; } set { buttonComponent.interactable = value; } }
    public bool down { get { return press; } }
    public Button component { get { return buttonComponent; } }


    private void Reset()
    {
        buttonComponent = GetComponent<Button>();
    }

    private void OnValidate()
    {
        // OnValidate runs in the editor and fills the reference only when it is empty, so a Button
        // assigned by hand is kept.
        if(null == buttonComponent)
        {
            buttonComponent = GetComponent<Button>();
        }
    }

    private void Start()
    {
        ActiveIcon(false);
    }


    private void OnEnable()
    {
        // The listener is added on enable and removed on disable, so a disabled button forwards no
        // clicks and re-enabling never registers Click twice.
        buttonComponent.onClick.AddListener(Click);
    }

    private void OnDisable()
    {
        buttonComponent.onClick.RemoveListener(Click);
    }

    private void Update()
    {
        // onPress fires once per frame for as long as the pointer is held, not once per press.
        if (false == press) return;

        if(onPress != null)
        {
            onPress();
        }
    }

    private void Click()
    {
        if(onClick != null)
        {
            onClick();
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        ActiveIcon(true);
    }

    public void OnPointerExit(PointerEventData data)
    {
        ActiveIcon(false);
    }

    public void OnPointerDown(PointerEventData data)
    {
        press = true;

        if (null == clip) return;
        AudioSystem.PlaySFXOneShot(clip);
    }

    public void OnPointerUp(PointerEventData data)
    {
        press = false;
    }

    private void ActiveIcon(bool value)
    {
        // The icon is optional, and buttons without one skip the toggle.
        if (null == icon) return;
        icon.enabled = value;
    }
}
