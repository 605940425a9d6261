/*
 * Bilingual text label: it holds English and Spanish content and writes the one for the chosen
 * language into its Text. On enable the language comes from Data.language. In the editor,
 * OnValidate also applies the font sizes and previews the language set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextUI : MonoBehaviour
{
    [SerializeField] private int fontSize;
    [SerializeField] private int minFontSize;
    [SerializeField] private int maxFontSize;
    [SerializeField] private Text textComponent;
    [SerializeField] private Language language;
    [TextArea(4, 60), SerializeField] private string englishContent;
    [TextArea(4, 60), SerializeField] private string spanishContent;

    void Reset()
    {
        textComponent = GetComponent<Text>();
    }

    void OnValidate()
    {
        textComponent.fontSize = fontSize;
        // The min and max sizes bound Unity's best-fit text resizing.
        textComponent.resizeTextMinSize = minFontSize;
        textComponent.resizeTextMaxSize = maxFontSize;
        SetLanguage(language);
    }

    private void OnEnable()
    {
        SetLanguage();
    }

    public void SetLanguage()
    {
        if (null == textComponent)
        {
            return;
        }
        // The stored number maps by enum order, 0 to English and 1 to Spanish; any other value
        // matches no case and leaves the text unchanged.
        language = (Language)Data.language;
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
        if (null == textComponent)
        {
            return;
        }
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
