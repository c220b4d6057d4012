/*
 * Pushes the text for tagName through OnEvent at Start, and again whenever the shared language
 * behaviour changes language. The handler registers as an observer at Start and unregisters when
 * destroyed.
 */
using UnityEngine;
using ACCESS.MultiLanguage;
using ACCESS.Attributes;

[Group("Text/Label")]
public class StaticLabelHandler : AccessEventHandler, iLangTextObserver
{

    private iLangBehaviour langBehaviour;
    public MultiLangTagName tagName;

    public void Start()
    {
        langBehaviour = GameSetting.LanguageBehaviour;
        langBehaviour.AddObserable(this);
        OnEvent(langBehaviour.GetTextForTag(tagName));
    }

    public void OnChangeLanguage()
    {
        OnEvent(langBehaviour.GetTextForTag(tagName));
    }

    internal override void AOnDestroy()
    {
        langBehaviour.RemObserable(this);
    }
}
