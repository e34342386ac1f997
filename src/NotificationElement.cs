/*
 * Represents one notification entry whose "new" flag is stored in Data under _notificationName. On
 * enable it shows the badge from that flag. A click opens the optional link, clears the flag, asks
 * the manager to recount and then hides the badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationElement : MonoBehaviour
{
    [Header("Main")]
    [SerializeField]    private string _notificationName;
    [SerializeField]    private Image _newImage;
    [SerializeField]    private ButtonUI _button;

    [Header("Hyperlink")]
    [SerializeField]    private string _link;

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

    private void Button()
    {
        // An empty link means no URL is opened.
        if(_link != string.Empty)
        {
            Application.OpenURL(_link);
        }

        New(false);
        // manager is assigned only by Notifications.UpdateView, so that method must have run
        // before this entry is clicked.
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
