/*
 * Provides IMGUI text and password fields that run their own TextEditor handling, so a caller can
 * force keyboard focus through a ref flag. TextField and PasswordField both route into
 * DoTextField, which reads and writes the text on one static GUIContent shared by every call and
 * reset by TempContent. DoTextField syncs the TextEditor state object for the control id. It
 * handles mouse, key and repaint events only while the application is playing, and in Edit Mode it
 * only draws the text. PasswordField shows a masked string on repaint and mouse-down, and detects
 * edits through GUI.changed, which it saves and restores around the call.
 */
using UnityEngine;
using System;
using System.Reflection;


public static class XGUI
{
    /// <summary>
    /// Single reused content object: a value from TempContent is overwritten by the next call, so
    /// read its text before calling again.
    /// </summary>
    static GUIContent _temp = new GUIContent();


    public static GUIContent TempContent( string text )
    {
        // Clears image and tooltip so nothing set by a previous caller carries into this one.
        ResetTemp();
        _temp.text = text;
        return _temp;
    }


    static void ResetTemp()
    {
        _temp.image = null;
        _temp.text = _temp.tooltip = string.Empty;
    }


    public static string TextField(Rect position, string text, GUIStyle style, ref bool isFocus)
    {
        GUIContent gUIContent = XGUI.TempContent(text);
        // A maxLength of -1 turns off the length limit in DoTextField, and the edited text comes
        // back through the shared content object.
        XGUI.DoTextField(position, GUIUtility.GetControlID(FocusType.Keyboard, position), gUIContent, false, -1, style, ref isFocus);
        return gUIContent.text;
    }


    /// <summary>
    /// Works on content in place: its text is trimmed to maxLength, edited by key events and
    /// trimmed again after a change, so callers read the result from content.text. A negative
    /// maxLength disables trimming.
    /// </summary>
    private static void DoTextField( Rect position, int id, GUIContent content, bool multiline, int maxLength, GUIStyle style, ref bool isFocus )
    {
        // This is a manual validation just to mimic the maxLength property of a normal textfield
        // After a few tests I figure out that I don't need to keep tracking the value for paste (the control just ignores it if goes over the limit)
        // but for that I need to check every time the character that called the event.
        if( maxLength >= 0 && content.text.Length > maxLength )
        {
            // For example, with maxLength 5 the text "abcdefg" becomes "abcde".
            content.text = content.text.Substring( 0, maxLength );
        }

        // The TextEditor persists per control id across events, so cursor and selection survive
        // between OnGUI passes, while its text is refreshed from content on every call.
        TextEditor textEditor = (TextEditor)GUIUtility.GetStateObject( typeof( TextEditor ), id );
        textEditor.content.text = content.text;
        textEditor.SaveBackup();
        textEditor.position = position;
        textEditor.style = style;
        textEditor.multiline = multiline;
        textEditor.controlID = id;
        // Keeps cursor and selection indices within the refreshed text, which may be shorter than
        // on the last event.
        textEditor.ClampPos();

        Event current = Event.current;
        bool changed = false;

        //HACK: ugly but avoid rewriting the entire class.
        if( isFocus )
        {
            // Forced focus takes mouse and keyboard ownership at once, as a click would, and the
            // flag is cleared at the end so this runs once per request.
            GUIUtility.hotControl   = id;
            GUIUtility.keyboardControl = id;

            // m_HasFocus is non-public, so it is set through reflection to mark the editor as
            // focused.
            FieldInfo hasFocus  = typeof( TextEditor ).GetField( "m_HasFocus", BindingFlags.Instance | BindingFlags.NonPublic );
            hasFocus.SetValue( textEditor, true );

            textEditor.MoveCursorToPosition( Event.current.mousePosition );

            if( Event.current.clickCount == 2 && GUI.skin.settings.doubleClickSelectsWord )
            {
                textEditor.SelectCurrentWord();
                textEditor.DblClickSnap( TextEditor.DblClickSnapping.WORDS );
                textEditor.MouseDragSelectsWholeWords( true );
            }

            if( Event.current.clickCount == 3 && GUI.skin.settings.tripleClickSelectsLine )
            {
                textEditor.SelectCurrentParagraph();
                textEditor.MouseDragSelectsWholeWords( true );
                textEditor.DblClickSnap( TextEditor.DblClickSnapping.PARAGRAPHS );
            }

            // Leaves the cursor at the end of the text after the forced focus.
            textEditor.MoveTextEnd();

            isFocus = false;
        }
        //End hack

        if( Application.isPlaying )
        {
            // Input is processed only in Play Mode; in Edit Mode the else branch just draws the
            // text.
            switch( current.type )
            {
                case EventType.MouseDown:
                    // A press inside the rect takes both hot and keyboard control, and hotControl
                    // then routes drag and release events to this field.
                    if( position.Contains( current.mousePosition ) )
                    {
                        GUIUtility.hotControl      = id;
                        GUIUtility.keyboardControl = id;

                        //HACK: accessing the field via reflection
                        //The parent script needs to provide getters and setters to avoid this problem
                        FieldInfo hasFocus  = typeof( TextEditor ).GetField( "m_HasFocus", BindingFlags.Instance | BindingFlags.NonPublic );
                        hasFocus.SetValue( textEditor, true );
                        //End Hack

                        textEditor.MoveCursorToPosition( Event.current.mousePosition );

                        // Two clicks select the word under the cursor and make dragging extend by
                        // whole words; three clicks select the paragraph. Each applies only when
                        // the skin settings allow it.
                        if( Event.current.clickCount == 2 && GUI.skin.settings.doubleClickSelectsWord )
                        {
                            textEditor.SelectCurrentWord();
                            textEditor.DblClickSnap( TextEditor.DblClickSnapping.WORDS );
                            textEditor.MouseDragSelectsWholeWords( true );
                        }

                        if( Event.current.clickCount == 3 && GUI.skin.settings.tripleClickSelectsLine )
                        {
                            textEditor.SelectCurrentParagraph();
                            textEditor.MouseDragSelectsWholeWords( true );
                            textEditor.DblClickSnap( TextEditor.DblClickSnapping.PARAGRAPHS );
                        }

                        current.Use();
                    }
                    break;

                case EventType.MouseUp:
                    // Releasing ends word-snapped dragging and frees hotControl so other controls
                    // receive mouse events again.
                    if( GUIUtility.hotControl == id )
                    {
                        textEditor.MouseDragSelectsWholeWords( false );
                        GUIUtility.hotControl = 0;
                        current.Use();
                    }
                    break;

                case EventType.MouseDrag:
                    if( GUIUtility.hotControl != id ) break;
                    
                    if( !current.shift )
                    {
                        textEditor.SelectToPosition( Event.current.mousePosition );
                    }
                    else
                    {
                        textEditor.MoveCursorToPosition( Event.current.mousePosition );
                    }

                    current.Use();
                    break;

                case EventType.KeyDown:
                    // Keys go only to the focused field, and returning here also skips the
                    // textFieldInput and change steps below.
                    if( GUIUtility.keyboardControl != id ) return;

                    // HandleKeyEvent covers editing and navigation keys; when it handles one, the
                    // edited text is copied back to content.
                    if( textEditor.HandleKeyEvent( current ) )
                    {
                        current.Use();
                        changed = true;
                        content.text = textEditor.content.text;
                    }
                    else
                    {
                        // Tab returns without using the event, and so does Enter in a single-line
                        // field unless Alt is held.
                        if( current.keyCode == KeyCode.Tab || current.character == '\t' )
                        {
                            return;
                        }

                        char c = current.character;
                        if( c == '\n' && !multiline && !current.alt )
                        {
                            return;
                        }

                        // Characters that the style's font cannot draw are not inserted; the skin
                        // font is used when the style has none, and a newline is always accepted.
                        Font font = style.font;
                        if( font == null )
                        {
                            font = GUI.skin.font;
                        }

                        if( font.HasCharacter( c ) || (c == '\n') )
                        {
                            textEditor.Insert( c );
                            changed = true;
                        }
                        else if( c == '\0' )
                        {
                            // While IME composition text is pending, a null character clears the
                            // selection, and the event is used either way.
                            if( Input.compositionString.Length > 0 )
                            {
                                textEditor.ReplaceSelection( string.Empty );
                                changed = true;
                            }
                            current.Use();
                        }

                    } //end HandleKeyEvent()

                    break;


                case EventType.Repaint:
                    // The focused field draws through the editor so its cursor and selection show;
                    // other fields draw as plain styled text.
                    if( GUIUtility.keyboardControl == id )
                    {
                        textEditor.DrawCursor( content.text );
                    }
                    else
                    {
                        style.Draw( position, content, id, false );
                    }
                    break;
            }
        }
        else
        {
            //We're in Edit-Mode. Just draw the label.
            if( current.type == EventType.Repaint )
            {
                style.Draw( position, content, id, false );
            }
        }

        // Redraw the text based on selection
        if( (GUIUtility.keyboardControl == id) )
        {
            // textFieldInput is a non-public static GUIUtility property, so it is set to true
            // through reflection on each event while this field has keyboard focus.
            MethodBase methodBase = typeof(GUIUtility).GetProperty("textFieldInput", BindingFlags.NonPublic|BindingFlags.Static).GetSetMethod(true);
            methodBase.Invoke(null, new object[] { true });
        }

        if( changed )
        {
            // After a change, GUI.changed is raised for callers and maxLength is applied again,
            // since an insert can exceed it: maxLength 3 with "abc" and "d" typed at the end gives
            // "abcd", trimmed back to "abc".
            GUI.changed = true;
            content.text = textEditor.content.text;

            if( maxLength >= 0 && content.text.Length > maxLength )
            {
                content.text = content.text.Substring( 0, maxLength );
            }
            current.Use();
        }

    } //end DoTextField()


    public static string PasswordField( Rect position, string password, char maskChar, int maxLength, GUIStyle style, ref bool isFocus )
    {
        // The mask has the password's length, so cursor positions from a click map onto the real
        // text; for example, "abc" with '*' shows "***".
        GUIContent content = TempContent( PasswordFieldGetStrToShow( password, maskChar ) );

        bool tmpChanged = GUI.changed;
        bool changed = false;

        // GUI.changed is cleared so the check after DoTextField sees only this field's edits, and
        // the saved value is ORed back so earlier changes in the pass are kept.
        GUI.changed = false;

        int controlID = GUIUtility.GetControlID( FocusType.Keyboard, position );

        DoTextField( position, controlID, content, false, maxLength, style, ref isFocus );

        // The edited text becomes the password only on a change; otherwise the input is returned
        // as given.
        password = GUI.changed ? content.text : password;

        changed = GUI.changed;
        GUI.changed = tmpChanged || changed;

        return password;
    }


    private static string PasswordFieldGetStrToShow( string password, char maskChar )
    {
        // Repaint and MouseDown get the mask, while every other event, KeyDown included, works on
        // the real text so that edits apply to it.
        return (Event.current.type == EventType.Repaint || Event.current.type == EventType.MouseDown)
            ? string.Empty.PadRight( password.Length, maskChar )
                : password;
    }
}
