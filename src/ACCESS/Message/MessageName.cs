/*
 * Message identifiers, grouped by prefix into GUI layout controls, ASTRAHAN video, demo controls
 * and game start and end. Every member has an explicit value, so adding or reordering members
 * leaves existing numbers unchanged. NONE is 0 and is what an unset field holds.
 */
namespace ACCESS.Message
{
    /// <summary>
    /// Имена сообщений, которые могут передавться между ACCESSObject'ами на сцене
    /// </summary>
    public enum MessageName
    {
        NONE = 0,
        Access_GUILayout_ComboTextEnter = 1000,
        Access_GUILayout_TextInputGetFocus = 1001,
        /// <summary>
        /// Vertical scrollbar messages run from 1100 to 1106: down, up and plain for the up button,
        /// then the same three for the down button, then the area click.
        /// </summary>
        Access_GUILayout_VScrollbarUButtonDown = 1100,
        Access_GUILayout_VScrollbarUButtonUp = 1101,
        Access_GUILayout_VScrollbarUButton = 1102,
        Access_GUILayout_VScrollbarDButtonDown = 1103,
        Access_GUILayout_VScrollbarDButtonUp = 1104,
        Access_GUILayout_VScrollbarDButton = 1105,
        Access_GUILayout_VScrollbarAreaClick = 1106,
        /// <summary>
        /// Horizontal scrollbar messages mirror the vertical ones 10 higher, for example
        /// HScrollbarLButtonDown at 1110 against VScrollbarUButtonDown at 1100.
        /// </summary>
        Access_GUILayout_HScrollbarLButtonDown = 1110,
        Access_GUILayout_HScrollbarLButtonUp = 1111,
        Access_GUILayout_HScrollbarLButton = 1112,
        Access_GUILayout_HScrollbarRButtonDown = 1113,
        Access_GUILayout_HScrollbarRButtonUp = 1114,
        Access_GUILayout_HScrollbarRButton = 1115,
        Access_GUILayout_HScrollbarAreaClick = 1116,
        /// <summary>
        /// The combobox messages, unlike the rest of this group, lie far outside the 1000 to 1116
        /// range.
        /// </summary>
        Access_GUILayout_ComboButtonDown = 866140352,
        Access_GUILayout_ComboSelSet = -1342147721,
        Access_GUILayout_ComboSelChanged = -1665097430,

        ASTRAHAN_VIDEO_ServerSendEnd = -1240596952,
        ASTRAHAN_VIDEO_END = 292745008,

        Demo_List_BoxSelSet = -881947039,
        Demo_List_BoxSelChanged = -759251731,
        Demo_Checkbox_ShowObjCheckChanged = 1118998066,
        Demo_Button_LButtonDown = -1712890333,
        Demo_Button_LButtonUp = 234416977,
        Demo_Button_LButton = -57495457,
        Demo_Button_RButtonDown = 557958097,
        Demo_Button_RButtonUp = -1646423113,
        Demo_Button_RButton = 722827273,
        /// <summary>
        /// Slide panel messages take consecutive values from 2000 to 2008.
        /// </summary>
        Demo_SlidePanel_SwitchPage1 = 2000,
        Demo_SlidePanel_SwitchPage2 = 2001,
        Demo_SlidePanel_SwitchPage3 = 2002,
        Demo_SlidePanel_SetPage1= 2003,
        Demo_SlidePanel_SetPage2 = 2004,
        Demo_SlidePanel_SetPage3 = 2005,
        Demo_SlidePanelAddPage_AddFront = 2006,
        Demo_SlidePanelAddPage_AddBack = 2007,
        Demo_SlidePanelAddPage_Recreate = 2008,
        /// <summary>
        /// Game_Start and Game_End use 1 and 2, just above NONE.
        /// </summary>
        Game_Start = 1,
        Game_End = 2
    }
}
