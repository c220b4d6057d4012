/*
 * A label that can reveal its text one character at a time. On enable it copies the text and
 * shadow content; for fx1 it then starts a coroutine that empties both and rebuilds them from the
 * copies. On disable it stops that coroutine and restores the copies. Drawing puts an optional
 * offset shadow on repaint, then the label, then calls IterateContainers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("XGUI/FX/LabelFx")]
public class XGUILabelFx : XGUILabel
{
    #region Constants

    private const string alphabetRu = "а,б,в,г,д,е,ё,ж,з,и,й,к,л,м,н,о,п,р,с,т,у,ф,х,ц,ч,ш,щ,ъ,ы,ь,э,ю,я";
    private const string alphabetEng = "a,b,c,d,e,f,g,h,i,j,k,l,m,n,o,p,q,r,s,t,u,v,w,x,y,z";

    #endregion Constants

    #region Types

    public enum LabelFxType { none, fx1 }

    #endregion Types

    #region Fields

    public LabelFxType labelFxType;

    /// <summary>
    /// Full texts captured on enable; the reveal reads characters from these while the live content
    /// grows.
    /// </summary>
    private GUIContent originalContent;
    private GUIContent originalShadowContent;
    private readonly Dictionary<char, string> alphabet = new Dictionary<char, string>();

    #endregion Fields

    #region Methods

    #region Unity Functions

    public override void OnEnable()
    {
        // The copies are taken before the coroutine starts, since it clears the live text at once.
        this.originalContent               = new GUIContent(this.guiContent);
        this.originalShadowContent         = new GUIContent(this.shadowSettings.shadowGuiContent);

        switch (this.labelFxType)
        {
            case LabelFxType.fx1:
                // Started by name so that OnDisable can stop it with the same string.
                StartCoroutine("LabelFx1");
                break;
        }
    }

    public override void OnDisable()
    {
        // Stops the reveal and puts back the full text and shadow text, so re-enabling the object
        // begins the reveal from the copies again.
        StopCoroutine("LabelFx1");
        this.guiContent = new GUIContent(this.originalContent);
        this.shadowSettings.shadowGuiContent = new GUIContent(this.originalShadowContent);
    }

    #endregion Unity Functions

    private void ParseAlphabet(string alphabetStr)
    {
        this.alphabet.Clear();

        for(int i = 0, count = alphabetStr.Length; i < count; i++)
        {
            Debug.Log(alphabetStr[i]);
            this.alphabet.Add(alphabetStr[i], alphabetStr[i].ToString());
        }
    }

    public override void OnXGUI(Event current, XGUIContainer owner = null)
    {
        guiEnabledInHierarchy = this.GetOnGuiEnabledInHierarchy(owner);

        // Outside the hierarchy only Repaint still gets through, so the label draws but handles no
        // other events.
        if(!guiEnabledInHierarchy && current.type != EventType.Repaint)
        {
            return;
        }

        var calculatedPos = containerSettings.CalculatePosition(owner, this, current);
        var guiStyle = GetStyle();
        var lastColor = GUI.color;

        //draw shadow label
        if (shadowSettings.drawShadow && current.type == EventType.Repaint)
        {
            GUI.color = shadowSettings.GetColor(guiColor);

            // Auto-update copies the main label's text or image into the shadow on each repaint,
            // so the shadow follows the reveal as well.
            if(shadowSettings.autoUpdateText)
            {
                shadowSettings.shadowGuiContent.text = this.guiContent.text;
            }

            if(shadowSettings.autoUpdateImage)
            {
                shadowSettings.shadowGuiContent.image = this.guiContent.image;
            }

            var shadowPos = new Rect(calculatedPos);
            // Raising xMin and yMin moves only the top and left edges, so the shadow rect shrinks
            // by the offset rather than shifting whole.
            shadowPos.xMin += shadowSettings.shadowOffset.x;
            shadowPos.yMin += shadowSettings.shadowOffset.y;

            GUI.Label(shadowPos, shadowSettings.shadowGuiContent, guiStyle ?? GUI.skin.label);
        }
        
        // GUI.color is put back after drawing so later GUI code keeps its colour.
        GUI.color = this.guiColor;

        GUI.Label(calculatedPos, this.guiContent, guiStyle ?? GUI.skin.label);

        GUI.color = lastColor;

        IterateContainers(current, this, true);
    }

    private IEnumerator LabelFx1()
    {
        // Read after OnEnable copied the text, so this equals the full text's length.
        var guiContentTextLenght = this.guiContent.text.Length;
        var guiContentTextLenghtCurrent = 0;

        var guiContentShadowTextLenght = this.shadowSettings.drawShadow ? this.shadowSettings.shadowGuiContent.text.Length : 0;

        this.guiContent.text = string.Empty;
        this.shadowSettings.shadowGuiContent.text = string.Empty;

        while(guiContentTextLenghtCurrent < guiContentTextLenght)
        {
            this.guiContent.text += this.originalContent.text[guiContentTextLenghtCurrent];

            // The shadow is revealed here only when it does not auto-copy the main text, and it
            // stops at its own length if shorter; a longer shadow stops when the main text ends.
            if(this.shadowSettings.drawShadow && !this.shadowSettings.autoUpdateText && guiContentTextLenghtCurrent < guiContentShadowTextLenght)
            {
                this.shadowSettings.shadowGuiContent.text += this.originalShadowContent.text[guiContentTextLenghtCurrent];
            }

            guiContentTextLenghtCurrent++;

            // About 0.083 seconds per character in scaled time, so a 12-character label takes
            // about one second.
            yield return new WaitForSeconds(0.083f);
        }

        yield return null;
    }

    #endregion Methods
}
