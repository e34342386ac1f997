/*
 * Counts the notification entries under the panel that are still flagged new and shows that number
 * in a badge. The button that opens the panel is interactable only when the count is above zero.
 * UpdateView rescans the panel's children, including inactive ones, on every call, and gives each
 * entry a back-reference so its clicks trigger a recount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notifications : MonoBehaviour
{
    private NotificationElement[] elements;

    public int count { get; protected set; }

    [SerializeField]    private Image _circle;
    [SerializeField]    private Text _text;
    [SerializeField]    private ButtonUI _button;
    [SerializeField]    private NotificationsPanel _panel;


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
        GetElements();
        // The count is reset on each call so that repeated updates never accumulate.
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

    private void GetElements()
    {
        elements = _panel.GetComponentsInChildren<NotificationElement>(true);
    }
}
