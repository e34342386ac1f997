/*
 * Localized label that writes its English or Spanish content into a Text component. On enable, and
 * when PauseUI calls SetLanguage, it reads the language from Data. In the editor, OnValidate
 * applies the inspector's font sizes and chosen language instead.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextUI : MonoBehaviour
{
    [SerializeField] int fontSize;
    [SerializeField] int minFontSize;
    [SerializeField] int maxFontSize;
    [SerializeField] Text textComponent;
    [SerializeField] Language language;

    [TextArea(4, 60)]
    [SerializeField] string englishContent;
    public string english
    {
        get => englishContent;
        set => englishContent = value;
    }

    [TextArea(4, 60)]
    [SerializeField] string spanishContent;
    public string spanish
    {
        get => spanishContent;
        set => spanishContent = value;
    }

    void Reset()
    {
        textComponent = GetComponent<Text>();
    }

    void OnValidate()
    {
        // Falls back to a Text on this object or a child when Reset did not set one.
        if (null == textComponent)
        {
            textComponent = GetComponentInChildren<Text>();
        }

        textComponent.fontSize = fontSize;
        textComponent.resizeTextMinSize = minFontSize;
        textComponent.resizeTextMaxSize = maxFontSize;
        SetLanguage(language);
    }

    void OnEnable()
    {
        SetLanguage();
    }

    public void SetLanguage()
    {
        if (null == textComponent) return;
        // The stored field is overwritten too, so the inspector shows the language in use.
        language = (Language)Data.language;
        // Only English and Spanish write text; any other value leaves the previous text in place.
        switch (language)
        {
            case Language.English:
                textComponent.text = englishContent;
                break;
            case Language.Spanish:
                textComponent.text = spanishContent;
                break;
        }
    }

    public void SetLanguage(Language language)
    {
        if (null == textComponent) return;
        this.language = language;
        switch (this.language)
        {
            case Language.English:
                textComponent.text = englishContent;
                break;
            case Language.Spanish:
                textComponent.text = spanishContent;
                break;
        }
    }
}
