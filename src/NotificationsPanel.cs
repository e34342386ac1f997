/*
 * A panel that fades in whenever it is enabled and deactivates itself at once when its close
 * button is clicked, without fading out.
 */
using UnityEngine;

public class NotificationsPanel : Panel
{
    [Header("Notifications")]
    [SerializeField]    private ButtonUI _close;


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
