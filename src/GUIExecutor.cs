/*
 * Runs a stored, ordered list of Unity immediate-mode GUI operations. Each operation either sets a
 * GUI property or calls a GUI method. Every itemTable entry names its target by an integer id and
 * picks an argument record by itemNumber. DoAction walks itemTable from first to last. It uses the
 * method flag to choose one of two switches, then searches the list whose record shape fits that
 * overload for the record whose uin equals itemNumber, and applies that record's fields. Several
 * overloads read the same list, so a record is chosen by the id and uin together, not by the list
 * alone. Later entries see the GUI state left by earlier ones, and BeginGroup needs a later
 * EndGroup, so the order of itemTable is the order of effects on screen.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ACCESS.Attributes;
using ACCESS.Action;

/// <summary>
/// Listed under the Unity/GUI group of the action system. DoAction is the only member it overrides
/// here, and it gets all its input from the serialized lists below, not from its arguments.
/// </summary>
[Group("Unity/GUI")]
public class GUIExecutor:AccessActionBase
{
	/// <summary>
	/// The program DoAction executes, in list order. Reordering entries changes the result. For
	/// example, moving a color assignment after a Label entry means that Label is drawn with the
	/// previous color.
	/// </summary>
	[SerializeField]
	private List<ItemTable> itemTable = new List<ItemTable>();
	
	/// <summary>
	/// Pairs each id with the GUI member named in its trailing comment. The same integers appear as
	/// case labels in DoAction, and an ItemTable.itemNameUin must equal one of them to have any
	/// effect. DoAction compares against its case labels, not this array, so editing a value here
	/// alone does not change dispatch.
	/// </summary>
	private int[] ObjectUins = new int[]{
		4552780     // enabled 
	,	88492668    // backgroundColor 
	,	1241919249  // color 
	,	1361922629  // contentColor 
	,	922964234   // skin 
	,	676596230   // depth 
	,	54544999    // matrix 
	,	101802324   // BeginGroup_Rect 
	,	1633097802  // BeginGroup_RectGUIContent 
	,	1298208852  // BeginGroup_RectGUIContentGUIStyle 
	,	1361794890  // BeginGroup_RectGUIStyle 
	,	1627586625  // BeginGroup_RectString 
	,	122761987   // BeginGroup_RectStringGUIStyle 
	,	1325805315  // BeginGroup_RectTexture 
	,	1359164160  // BeginGroup_RectTextureGUIStyle 
	,	391209219   // Box_RectGUIContent 
	,	58330961    // Box_RectGUIContentGUIStyle 
	,	319160399   // Box_RectString 
	,	4664655     // Box_RectStringGUIStyle 
	,	455954748   // Box_RectTexture 
	,	773543748   // Box_RectTextureGUIStyle 
	,	1362304515  // BringWindowToBack_windowID 
	,	1380922967  // BringWindowToFront_windowID 
	,	1634534743  // DrawTexture_RectTexture 
	,	1415659351  // DrawTexture_RectTextureScaleModescaleMode 
	,	1280594197  // DrawTexture_RectTextureScaleModescaleModeboolalphaBlend 
	,	453340205   // DrawTexture_RectTextureScaleModescaleModeboolalphaBlendfloatimageAspect 
	,	453192555   // DrawTextureWithTexCoords_RectTextureRecttexCoords 
	,	1365312362  // DrawTextureWithTexCoords_RectTextureRecttexCoordsboolalphaBlend 
	,	105847091   // EndGroup 
	,	1328564823  // EndScrollView 
	,	72090928    // EndScrollView_handleScrollWheel 
	,	1411057256  // FocusControl_name 
	,	406062676   // FocusWindow_windowID 
	,	877296212   // Label_RectGUIContent 
	,	823875374   // Label_RectGUIContentGUIStyle 
	,	1464485172  // Label_RectString 
	,	760152115   // Label_RectStringGUIStyle 
	,	1362131532  // Label_RectTexture 
	,	1328218166  // Label_RectTextureGUIStyle 
	,	457311098   // SetNextControlName_name 
	,	1280443236  // UnfocusWindow 
	};

	/// <summary>
	/// Values for GUI.backgroundColor. Each record's uin is what an ItemTable.itemNumber selects.
	/// </summary>
	[SerializeField]
	private List<VariableDataColorbackgroundColor> VariableDataColorbackgroundColorItems = new List<VariableDataColorbackgroundColor>();

	/// <summary>
	/// Values for GUI.color, which tints both backgrounds and content drawn afterwards.
	/// </summary>
	[SerializeField]
	private List<VariableDataColorcolor> VariableDataColorcolorItems = new List<VariableDataColorcolor>();

	/// <summary>
	/// Values for GUI.contentColor, which tints only text and images drawn afterwards.
	/// </summary>
	[SerializeField]
	private List<VariableDataColorcontentColor> VariableDataColorcontentColorItems = new List<VariableDataColorcontentColor>();

	/// <summary>
	/// Values for GUI.depth.
	/// </summary>
	[SerializeField]
	private List<VariableDataIntdepth> VariableDataIntdepthItems = new List<VariableDataIntdepth>();

	/// <summary>
	/// Values for GUI.enabled.
	/// </summary>
	[SerializeField]
	private List<VariableDataBoolenabled> VariableDataBoolenabledItems = new List<VariableDataBoolenabled>();

	/// <summary>
	/// Values for GUI.matrix, the transform applied to all later GUI positions.
	/// </summary>
	[SerializeField]
	private List<VariableDataMatrix4x4matrix> VariableDataMatrix4x4matrixItems = new List<VariableDataMatrix4x4matrix>();

	/// <summary>
	/// Skin references assigned to GUI.skin as stored.
	/// </summary>
	[SerializeField]
	private List<VariableDataGUISkinskin> VariableDataGUISkinskinItems = new List<VariableDataGUISkinskin>();

	/// <summary>
	/// Rect plus string records. Label, Box and BeginGroup all read this list, so one record can
	/// serve several entries with different ids.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionStringtext> MethodArgumentRectpositionStringtextItems = new List<MethodArgumentRectpositionStringtext>();

	/// <summary>
	/// Rect plus Texture records. Label, Box, BeginGroup and the two-argument DrawTexture all read
	/// this list.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionTextureimage> MethodArgumentRectpositionTextureimageItems = new List<MethodArgumentRectpositionTextureimage>();

	/// <summary>
	/// Rect plus GUIContent records, read by Label, Box and BeginGroup.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionGUIContentcontent> MethodArgumentRectpositionGUIContentcontentItems = new List<MethodArgumentRectpositionGUIContentcontent>();

	/// <summary>
	/// Rect, string and style records, read by Label, Box and BeginGroup.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionStringtextGUIStylestyle> MethodArgumentRectpositionStringtextGUIStylestyleItems = new List<MethodArgumentRectpositionStringtextGUIStylestyle>();

	/// <summary>
	/// Rect, Texture and style records, read by Label, Box and BeginGroup.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionTextureimageGUIStylestyle> MethodArgumentRectpositionTextureimageGUIStylestyleItems = new List<MethodArgumentRectpositionTextureimageGUIStylestyle>();

	/// <summary>
	/// Rect, GUIContent and style records, read by Label, Box and BeginGroup.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionGUIContentcontentGUIStylestyle> MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems = new List<MethodArgumentRectpositionGUIContentcontentGUIStylestyle>();

	/// <summary>
	/// Arguments for DrawTexture with a scale mode and alpha blending.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlend> MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendItems = new List<MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlend>();

	/// <summary>
	/// Arguments for DrawTexture with a scale mode only.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionTextureimageScaleModescaleMode> MethodArgumentRectpositionTextureimageScaleModescaleModeItems = new List<MethodArgumentRectpositionTextureimageScaleModescaleMode>();

	/// <summary>
	/// Arguments for the five-argument DrawTexture, the only one that takes an aspect ratio.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspect> MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems = new List<MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspect>();

	/// <summary>
	/// Arguments for DrawTextureWithTexCoords without alpha blending.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionTextureimageRecttexCoords> MethodArgumentRectpositionTextureimageRecttexCoordsItems = new List<MethodArgumentRectpositionTextureimageRecttexCoords>();

	/// <summary>
	/// Arguments for DrawTextureWithTexCoords with alpha blending.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlend> MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendItems = new List<MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlend>();

	/// <summary>
	/// Control names, read by both SetNextControlName and FocusControl. FocusControl only finds a
	/// control if the same name was given to SetNextControlName before that control was drawn.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentStringname> MethodArgumentStringnameItems = new List<MethodArgumentStringname>();

	/// <summary>
	/// Arguments for BeginGroup with only a Rect.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectposition> MethodArgumentRectpositionItems = new List<MethodArgumentRectposition>();

	/// <summary>
	/// Arguments for BeginGroup with a Rect and a style.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentRectpositionGUIStylestyle> MethodArgumentRectpositionGUIStylestyleItems = new List<MethodArgumentRectpositionGUIStylestyle>();

	/// <summary>
	/// Records holding only a key, read by EndGroup, EndScrollView() and UnfocusWindow. A record
	/// with the matching uin must still exist, because without one the call is skipped.
	/// </summary>
	[SerializeField]
	private List<MethodArgument> MethodArgumentItems = new List<MethodArgument>();

	/// <summary>
	/// Arguments for EndScrollView(bool).
	/// </summary>
	[SerializeField]
	private List<MethodArgumentBoolhandleScrollWheel> MethodArgumentBoolhandleScrollWheelItems = new List<MethodArgumentBoolhandleScrollWheel>();

	/// <summary>
	/// Window ids, read by BringWindowToFront, BringWindowToBack and FocusWindow.
	/// </summary>
	[SerializeField]
	private List<MethodArgumentIntwindowID> MethodArgumentIntwindowIDItems = new List<MethodArgumentIntwindowID>();

	/// <summary>
	/// One step of the program: which GUI member to use and which argument record to pass.
	/// </summary>
	[Serializable]
	private class ItemTable
	{
		/// <summary>
		/// Must equal a case label in the switch chosen by method. Any other value makes the step
		/// do nothing.
		/// </summary>
		public int itemNameUin;
		/// <summary>
		/// Compared with uin in the argument list for this id. The first record with an equal uin
		/// is used, and any later duplicates are ignored. If no record matches, the step does
		/// nothing.
		/// </summary>
		public int itemNumber;
		public bool zeroArgsCount;
		/// <summary>
		/// True sends the id to the method switch, false to the property switch. A property id
		/// marked as a method, or the reverse, matches no case and is skipped.
		/// </summary>
		public bool method;
		public bool opened;
	}
	
	/// <summary>
	/// Like every record class below, it pairs a uin key, which DoAction compares with
	/// ItemTable.itemNumber, with the value or arguments to apply.
	/// </summary>
	[Serializable]
	private class VariableDataColorbackgroundColor
	{
		/// <summary>
		/// HideInInspector only hides the key in the inspector. The public field is still
		/// serialized, so the key survives saving and loading.
		/// </summary>
		[HideInInspector]
		public int uin;
		public Color backgroundColor;
	}

	[Serializable]
	private class VariableDataColorcolor
	{
		[HideInInspector]
		public int uin;
		public Color color;
	}

	[Serializable]
	private class VariableDataColorcontentColor
	{
		[HideInInspector]
		public int uin;
		public Color contentColor;
	}

	[Serializable]
	private class VariableDataIntdepth
	{
		[HideInInspector]
		public int uin;
		public int depth;
	}

	[Serializable]
	private class VariableDataBoolenabled
	{
		[HideInInspector]
		public int uin;
		public bool enabled;
	}

	[Serializable]
	private class VariableDataMatrix4x4matrix
	{
		[HideInInspector]
		public int uin;
		public Matrix4x4 matrix;
	}

	[Serializable]
	private class VariableDataGUISkinskin
	{
		[HideInInspector]
		public int uin;
		public GUISkin skin;
	}

	/// <summary>
	/// A shared shape. Its text becomes the caption for Label and Box, or the group's content for
	/// BeginGroup, depending on the id of the entry that selects it.
	/// </summary>
	[Serializable]
	private class MethodArgumentRectpositionStringtext
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public string text;
	}

	[Serializable]
	private class MethodArgumentRectpositionTextureimage
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public Texture image;
	}

	[Serializable]
	private class MethodArgumentRectpositionGUIContentcontent
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public GUIContent content;
	}

	[Serializable]
	private class MethodArgumentRectpositionStringtextGUIStylestyle
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public string text;
		public GUIStyle style;
	}

	[Serializable]
	private class MethodArgumentRectpositionTextureimageGUIStylestyle
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public Texture image;
		public GUIStyle style;
	}

	[Serializable]
	private class MethodArgumentRectpositionGUIContentcontentGUIStylestyle
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public GUIContent content;
		public GUIStyle style;
	}

	/// <summary>
	/// Passed to GUI.DrawTexture in the same order as declared here.
	/// </summary>
	[Serializable]
	private class MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlend
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public Texture image;
		public ScaleMode scaleMode;
		public bool alphaBlend;
	}

	[Serializable]
	private class MethodArgumentRectpositionTextureimageScaleModescaleMode
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public Texture image;
		public ScaleMode scaleMode;
	}

	/// <summary>
	/// GUI.DrawTexture treats an imageAspect of 0 as "use the image's own aspect".
	/// </summary>
	[Serializable]
	private class MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspect
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public Texture image;
		public ScaleMode scaleMode;
		public bool alphaBlend;
		public float imageAspect;
	}

	/// <summary>
	/// texCoords is in normalized texture space. For example, (0,0,0.5,0.5) draws one quarter of
	/// the texture stretched over position.
	/// </summary>
	[Serializable]
	private class MethodArgumentRectpositionTextureimageRecttexCoords
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public Texture image;
		public Rect texCoords;
	}

	[Serializable]
	private class MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlend
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public Texture image;
		public Rect texCoords;
		public bool alphaBlend;
	}

	/// <summary>
	/// Read by two different calls, so the same name record can both label a control and later
	/// focus it.
	/// </summary>
	[Serializable]
	private class MethodArgumentStringname
	{
		[HideInInspector]
		public int uin;
		public string name;
	}

	[Serializable]
	private class MethodArgumentRectposition
	{
		[HideInInspector]
		public int uin;
		public Rect position;
	}

	[Serializable]
	private class MethodArgumentRectpositionGUIStylestyle
	{
		[HideInInspector]
		public int uin;
		public Rect position;
		public GUIStyle style;
	}

	/// <summary>
	/// Carries no arguments. It exists so calls without parameters can still be selected through
	/// the same uin lookup as every other step.
	/// </summary>
	[Serializable]
	private class MethodArgument
	{
		[HideInInspector]
		public int uin;
	}

	/// <summary>
	/// The flag passed to EndScrollView.
	/// </summary>
	[Serializable]
	private class MethodArgumentBoolhandleScrollWheel
	{
		[HideInInspector]
		public int uin;
		public bool handleScrollWheel;
	}

	[Serializable]
	private class MethodArgumentIntwindowID
	{
		[HideInInspector]
		public int uin;
		public int windowID;
	}
	
	/// <summary>
	/// The data arguments are not read. Everything comes from the serialized fields. Effects are
	/// GUI state changes and draw calls, and Unity only accepts these during an OnGUI pass, so this
	/// must be called from there.
	/// </summary>
	public override void DoAction (params object[] data)
	{
		// The count is read once. DoAction never adds to or removes from itemTable, so the cached
		// bound stays valid.
		for(int i = 0, itemCount = itemTable.Count; i < itemCount; i++)
		{
			var item = itemTable[i];			
			// Steps are handled one at a time and in order, so each step sees the GUI state left
			// by the steps before it.
			if(item.method)
			{
				// No default case, so an id not listed here is silently skipped.
				switch (item.itemNameUin)
				{
				case 1464485172:
					// Linear search used by every case. For example, with records whose uin values
					// are 1, 3 and 3, an itemNumber of 3 matches j = 1, draws it, and never
					// reaches j = 2.
					for(int j = 0, MethodArgumentRectpositionStringtextCount = MethodArgumentRectpositionStringtextItems.Count; j < MethodArgumentRectpositionStringtextCount; j++)
					{
						if(MethodArgumentRectpositionStringtextItems[j].uin == item.itemNumber)
						{
							GUI.Label(MethodArgumentRectpositionStringtextItems[j].position, MethodArgumentRectpositionStringtextItems[j].text);
							// This break leaves only the search loop. The break below it then
							// leaves the switch.
							break;
						}
					}
					break;

				// Reads the same Rect plus Texture list as the Box, BeginGroup and two-argument
				// DrawTexture cases.
				case 1362131532:
					for(int j = 0, MethodArgumentRectpositionTextureimageCount = MethodArgumentRectpositionTextureimageItems.Count; j < MethodArgumentRectpositionTextureimageCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageItems[j].uin == item.itemNumber)
						{
							GUI.Label(MethodArgumentRectpositionTextureimageItems[j].position, MethodArgumentRectpositionTextureimageItems[j].image);
							break;
						}
					}
					break;

				// Reads the same GUIContent list as the Box and BeginGroup cases.
				case 877296212:
					for(int j = 0, MethodArgumentRectpositionGUIContentcontentCount = MethodArgumentRectpositionGUIContentcontentItems.Count; j < MethodArgumentRectpositionGUIContentcontentCount; j++)
					{
						if(MethodArgumentRectpositionGUIContentcontentItems[j].uin == item.itemNumber)
						{
							GUI.Label(MethodArgumentRectpositionGUIContentcontentItems[j].position, MethodArgumentRectpositionGUIContentcontentItems[j].content);
							break;
						}
					}
					break;

				// The style is passed as stored.
				case 760152115:
					for(int j = 0, MethodArgumentRectpositionStringtextGUIStylestyleCount = MethodArgumentRectpositionStringtextGUIStylestyleItems.Count; j < MethodArgumentRectpositionStringtextGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionStringtextGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.Label(MethodArgumentRectpositionStringtextGUIStylestyleItems[j].position, MethodArgumentRectpositionStringtextGUIStylestyleItems[j].text, MethodArgumentRectpositionStringtextGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				case 1328218166:
					for(int j = 0, MethodArgumentRectpositionTextureimageGUIStylestyleCount = MethodArgumentRectpositionTextureimageGUIStylestyleItems.Count; j < MethodArgumentRectpositionTextureimageGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.Label(MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].position, MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].image, MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				case 823875374:
					for(int j = 0, MethodArgumentRectpositionGUIContentcontentGUIStylestyleCount = MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems.Count; j < MethodArgumentRectpositionGUIContentcontentGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.Label(MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].position, MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].content, MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				// Alpha blending is passed as stored alongside the scale mode.
				case 1280594197:
					for(int j = 0, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendCount = MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendItems.Count; j < MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendItems[j].uin == item.itemNumber)
						{
							GUI.DrawTexture(MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendItems[j].position, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendItems[j].image, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendItems[j].scaleMode, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendItems[j].alphaBlend);
							break;
						}
					}
					break;

				// Scale mode without the alpha flag, so Unity's default blending applies.
				case 1415659351:
					for(int j = 0, MethodArgumentRectpositionTextureimageScaleModescaleModeCount = MethodArgumentRectpositionTextureimageScaleModescaleModeItems.Count; j < MethodArgumentRectpositionTextureimageScaleModescaleModeCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageScaleModescaleModeItems[j].uin == item.itemNumber)
						{
							GUI.DrawTexture(MethodArgumentRectpositionTextureimageScaleModescaleModeItems[j].position, MethodArgumentRectpositionTextureimageScaleModescaleModeItems[j].image, MethodArgumentRectpositionTextureimageScaleModescaleModeItems[j].scaleMode);
							break;
						}
					}
					break;

				// Same records as the texture Label case. Only the id decides whether the texture
				// is drawn plainly or as a label.
				case 1634534743:
					for(int j = 0, MethodArgumentRectpositionTextureimageCount = MethodArgumentRectpositionTextureimageItems.Count; j < MethodArgumentRectpositionTextureimageCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageItems[j].uin == item.itemNumber)
						{
							GUI.DrawTexture(MethodArgumentRectpositionTextureimageItems[j].position, MethodArgumentRectpositionTextureimageItems[j].image);
							break;
						}
					}
					break;

				// The only case that passes an aspect ratio. See the note on its record class for
				// the 0 value.
				case 453340205:
					for(int j = 0, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectCount = MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems.Count; j < MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems[j].uin == item.itemNumber)
						{
							GUI.DrawTexture(MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems[j].position, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems[j].image, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems[j].scaleMode, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems[j].alphaBlend, MethodArgumentRectpositionTextureimageScaleModescaleModeBoolalphaBlendFloatimageAspectItems[j].imageAspect);
							break;
						}
					}
					break;

				// Draws only the region of the texture given by texCoords.
				case 453192555:
					for(int j = 0, MethodArgumentRectpositionTextureimageRecttexCoordsCount = MethodArgumentRectpositionTextureimageRecttexCoordsItems.Count; j < MethodArgumentRectpositionTextureimageRecttexCoordsCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageRecttexCoordsItems[j].uin == item.itemNumber)
						{
							GUI.DrawTextureWithTexCoords(MethodArgumentRectpositionTextureimageRecttexCoordsItems[j].position, MethodArgumentRectpositionTextureimageRecttexCoordsItems[j].image, MethodArgumentRectpositionTextureimageRecttexCoordsItems[j].texCoords);
							break;
						}
					}
					break;

				case 1365312362:
					for(int j = 0, MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendCount = MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendItems.Count; j < MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendItems[j].uin == item.itemNumber)
						{
							GUI.DrawTextureWithTexCoords(MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendItems[j].position, MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendItems[j].image, MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendItems[j].texCoords, MethodArgumentRectpositionTextureimageRecttexCoordsBoolalphaBlendItems[j].alphaBlend);
							break;
						}
					}
					break;

				// From here on, the Box cases mirror the Label cases above and use the same lists.
				// Only the drawing call differs.
				case 319160399:
					for(int j = 0, MethodArgumentRectpositionStringtextCount = MethodArgumentRectpositionStringtextItems.Count; j < MethodArgumentRectpositionStringtextCount; j++)
					{
						if(MethodArgumentRectpositionStringtextItems[j].uin == item.itemNumber)
						{
							GUI.Box(MethodArgumentRectpositionStringtextItems[j].position, MethodArgumentRectpositionStringtextItems[j].text);
							break;
						}
					}
					break;

				case 455954748:
					for(int j = 0, MethodArgumentRectpositionTextureimageCount = MethodArgumentRectpositionTextureimageItems.Count; j < MethodArgumentRectpositionTextureimageCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageItems[j].uin == item.itemNumber)
						{
							GUI.Box(MethodArgumentRectpositionTextureimageItems[j].position, MethodArgumentRectpositionTextureimageItems[j].image);
							break;
						}
					}
					break;

				case 391209219:
					for(int j = 0, MethodArgumentRectpositionGUIContentcontentCount = MethodArgumentRectpositionGUIContentcontentItems.Count; j < MethodArgumentRectpositionGUIContentcontentCount; j++)
					{
						if(MethodArgumentRectpositionGUIContentcontentItems[j].uin == item.itemNumber)
						{
							GUI.Box(MethodArgumentRectpositionGUIContentcontentItems[j].position, MethodArgumentRectpositionGUIContentcontentItems[j].content);
							break;
						}
					}
					break;

				case 4664655:
					for(int j = 0, MethodArgumentRectpositionStringtextGUIStylestyleCount = MethodArgumentRectpositionStringtextGUIStylestyleItems.Count; j < MethodArgumentRectpositionStringtextGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionStringtextGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.Box(MethodArgumentRectpositionStringtextGUIStylestyleItems[j].position, MethodArgumentRectpositionStringtextGUIStylestyleItems[j].text, MethodArgumentRectpositionStringtextGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				case 773543748:
					for(int j = 0, MethodArgumentRectpositionTextureimageGUIStylestyleCount = MethodArgumentRectpositionTextureimageGUIStylestyleItems.Count; j < MethodArgumentRectpositionTextureimageGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.Box(MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].position, MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].image, MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				case 58330961:
					for(int j = 0, MethodArgumentRectpositionGUIContentcontentGUIStylestyleCount = MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems.Count; j < MethodArgumentRectpositionGUIContentcontentGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.Box(MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].position, MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].content, MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				// Names the next control drawn. To take effect, it must come before the entry that
				// draws that control.
				case 457311098:
					for(int j = 0, MethodArgumentStringnameCount = MethodArgumentStringnameItems.Count; j < MethodArgumentStringnameCount; j++)
					{
						if(MethodArgumentStringnameItems[j].uin == item.itemNumber)
						{
							GUI.SetNextControlName(MethodArgumentStringnameItems[j].name);
							break;
						}
					}
					break;

				// Focuses a control by the name given to SetNextControlName.
				case 1411057256:
					for(int j = 0, MethodArgumentStringnameCount = MethodArgumentStringnameItems.Count; j < MethodArgumentStringnameCount; j++)
					{
						if(MethodArgumentStringnameItems[j].uin == item.itemNumber)
						{
							GUI.FocusControl(MethodArgumentStringnameItems[j].name);
							break;
						}
					}
					break;

				// Opens a group. Later positions become relative to its top-left corner: a group
				// at (100,50) with a Label at (10,10) puts the label at (110,60). Every BeginGroup
				// needs a later EndGroup in the same pass.
				case 101802324:
					for(int j = 0, MethodArgumentRectpositionCount = MethodArgumentRectpositionItems.Count; j < MethodArgumentRectpositionCount; j++)
					{
						if(MethodArgumentRectpositionItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionItems[j].position);
							break;
						}
					}
					break;

				// Each BeginGroup overload below opens a group the same way. They differ only in
				// what is drawn as the group's background.
				case 1627586625:
					for(int j = 0, MethodArgumentRectpositionStringtextCount = MethodArgumentRectpositionStringtextItems.Count; j < MethodArgumentRectpositionStringtextCount; j++)
					{
						if(MethodArgumentRectpositionStringtextItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionStringtextItems[j].position, MethodArgumentRectpositionStringtextItems[j].text);
							break;
						}
					}
					break;

				case 1325805315:
					for(int j = 0, MethodArgumentRectpositionTextureimageCount = MethodArgumentRectpositionTextureimageItems.Count; j < MethodArgumentRectpositionTextureimageCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionTextureimageItems[j].position, MethodArgumentRectpositionTextureimageItems[j].image);
							break;
						}
					}
					break;

				case 1633097802:
					for(int j = 0, MethodArgumentRectpositionGUIContentcontentCount = MethodArgumentRectpositionGUIContentcontentItems.Count; j < MethodArgumentRectpositionGUIContentcontentCount; j++)
					{
						if(MethodArgumentRectpositionGUIContentcontentItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionGUIContentcontentItems[j].position, MethodArgumentRectpositionGUIContentcontentItems[j].content);
							break;
						}
					}
					break;

				case 1361794890:
					for(int j = 0, MethodArgumentRectpositionGUIStylestyleCount = MethodArgumentRectpositionGUIStylestyleItems.Count; j < MethodArgumentRectpositionGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionGUIStylestyleItems[j].position, MethodArgumentRectpositionGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				case 122761987:
					for(int j = 0, MethodArgumentRectpositionStringtextGUIStylestyleCount = MethodArgumentRectpositionStringtextGUIStylestyleItems.Count; j < MethodArgumentRectpositionStringtextGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionStringtextGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionStringtextGUIStylestyleItems[j].position, MethodArgumentRectpositionStringtextGUIStylestyleItems[j].text, MethodArgumentRectpositionStringtextGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				case 1359164160:
					for(int j = 0, MethodArgumentRectpositionTextureimageGUIStylestyleCount = MethodArgumentRectpositionTextureimageGUIStylestyleItems.Count; j < MethodArgumentRectpositionTextureimageGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].position, MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].image, MethodArgumentRectpositionTextureimageGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				case 1298208852:
					for(int j = 0, MethodArgumentRectpositionGUIContentcontentGUIStylestyleCount = MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems.Count; j < MethodArgumentRectpositionGUIContentcontentGUIStylestyleCount; j++)
					{
						if(MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].uin == item.itemNumber)
						{
							GUI.BeginGroup(MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].position, MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].content, MethodArgumentRectpositionGUIContentcontentGUIStylestyleItems[j].style);
							break;
						}
					}
					break;

				// Closes the innermost open group. It still needs a matching MethodArgument
				// record, or the group stays open.
				case 105847091:
					for(int j = 0, MethodArgumentCount = MethodArgumentItems.Count; j < MethodArgumentCount; j++)
					{
						if(MethodArgumentItems[j].uin == item.itemNumber)
						{
							GUI.EndGroup();
							break;
						}
					}
					break;

				// Closes the innermost scroll view. It uses the same no-argument list as EndGroup
				// and UnfocusWindow.
				case 1328564823:
					for(int j = 0, MethodArgumentCount = MethodArgumentItems.Count; j < MethodArgumentCount; j++)
					{
						if(MethodArgumentItems[j].uin == item.itemNumber)
						{
							GUI.EndScrollView();
							break;
						}
					}
					break;

				// The same close, but passing the scroll-wheel flag from the record.
				case 72090928:
					for(int j = 0, MethodArgumentBoolhandleScrollWheelCount = MethodArgumentBoolhandleScrollWheelItems.Count; j < MethodArgumentBoolhandleScrollWheelCount; j++)
					{
						if(MethodArgumentBoolhandleScrollWheelItems[j].uin == item.itemNumber)
						{
							GUI.EndScrollView(MethodArgumentBoolhandleScrollWheelItems[j].handleScrollWheel);
							break;
						}
					}
					break;

				// The three window cases share one list of window ids, so a record can serve any
				// of them.
				case 1380922967:
					for(int j = 0, MethodArgumentIntwindowIDCount = MethodArgumentIntwindowIDItems.Count; j < MethodArgumentIntwindowIDCount; j++)
					{
						if(MethodArgumentIntwindowIDItems[j].uin == item.itemNumber)
						{
							GUI.BringWindowToFront(MethodArgumentIntwindowIDItems[j].windowID);
							break;
						}
					}
					break;

				// Sends the window behind the others.
				case 1362304515:
					for(int j = 0, MethodArgumentIntwindowIDCount = MethodArgumentIntwindowIDItems.Count; j < MethodArgumentIntwindowIDCount; j++)
					{
						if(MethodArgumentIntwindowIDItems[j].uin == item.itemNumber)
						{
							GUI.BringWindowToBack(MethodArgumentIntwindowIDItems[j].windowID);
							break;
						}
					}
					break;

				// Gives keyboard focus to the window.
				case 406062676:
					for(int j = 0, MethodArgumentIntwindowIDCount = MethodArgumentIntwindowIDItems.Count; j < MethodArgumentIntwindowIDCount; j++)
					{
						if(MethodArgumentIntwindowIDItems[j].uin == item.itemNumber)
						{
							GUI.FocusWindow(MethodArgumentIntwindowIDItems[j].windowID);
							break;
						}
					}
					break;

				// Removes window focus. As with EndGroup, a matching key-only record must exist.
				case 1280443236:
					for(int j = 0, MethodArgumentCount = MethodArgumentItems.Count; j < MethodArgumentCount; j++)
					{
						if(MethodArgumentItems[j].uin == item.itemNumber)
						{
							GUI.UnfocusWindow();
							break;
						}
					}
					break;
				}				
			}
			else
			{
				// Property assignments persist for the rest of the GUI pass. They affect every
				// later entry and anything else drawn afterwards until another entry resets them.
				// For example, setting enabled to false before a Label leaves all following
				// controls disabled too.
				switch(item.itemNameUin)
				{
				// Tints the backgrounds of controls drawn after this step.
				case 88492668:
					for(int j = 0, VariableDataColorbackgroundColorCount = VariableDataColorbackgroundColorItems.Count; j < VariableDataColorbackgroundColorCount; j++)
					{
						if(VariableDataColorbackgroundColorItems[j].uin == item.itemNumber)
						{
							GUI.backgroundColor = VariableDataColorbackgroundColorItems[j].backgroundColor;
							break;
						}
					}
					break;

				// Tints both backgrounds and content drawn after this step.
				case 1241919249:
					for(int j = 0, VariableDataColorcolorCount = VariableDataColorcolorItems.Count; j < VariableDataColorcolorCount; j++)
					{
						if(VariableDataColorcolorItems[j].uin == item.itemNumber)
						{
							GUI.color = VariableDataColorcolorItems[j].color;
							break;
						}
					}
					break;

				// Tints only text and images drawn after this step.
				case 1361922629:
					for(int j = 0, VariableDataColorcontentColorCount = VariableDataColorcontentColorItems.Count; j < VariableDataColorcontentColorCount; j++)
					{
						if(VariableDataColorcontentColorItems[j].uin == item.itemNumber)
						{
							GUI.contentColor = VariableDataColorcontentColorItems[j].contentColor;
							break;
						}
					}
					break;

				// Sets the depth for GUI drawn after this step.
				case 676596230:
					for(int j = 0, VariableDataIntdepthCount = VariableDataIntdepthItems.Count; j < VariableDataIntdepthCount; j++)
					{
						if(VariableDataIntdepthItems[j].uin == item.itemNumber)
						{
							GUI.depth = VariableDataIntdepthItems[j].depth;
							break;
						}
					}
					break;

				// Affects whether the controls drawn after this step are enabled.
				case 4552780:
					for(int j = 0, VariableDataBoolenabledCount = VariableDataBoolenabledItems.Count; j < VariableDataBoolenabledCount; j++)
					{
						if(VariableDataBoolenabledItems[j].uin == item.itemNumber)
						{
							GUI.enabled = VariableDataBoolenabledItems[j].enabled;
							break;
						}
					}
					break;

				// Transforms every later position. For example, a uniform scale of 2 turns
				// Rect(10,10,50,20) into an area at (20,20) that is 100 by 40.
				case 54544999:
					for(int j = 0, VariableDataMatrix4x4matrixCount = VariableDataMatrix4x4matrixItems.Count; j < VariableDataMatrix4x4matrixCount; j++)
					{
						if(VariableDataMatrix4x4matrixItems[j].uin == item.itemNumber)
						{
							GUI.matrix = VariableDataMatrix4x4matrixItems[j].matrix;
							break;
						}
					}
					break;

				// Changes the default styles used by controls drawn after this step.
				case 922964234:
					for(int j = 0, VariableDataGUISkinskinCount = VariableDataGUISkinskinItems.Count; j < VariableDataGUISkinskinCount; j++)
					{
						if(VariableDataGUISkinskinItems[j].uin == item.itemNumber)
						{
							GUI.skin = VariableDataGUISkinskinItems[j].skin;
							break;
						}
					}
					break;

				}
			}
		}
	}
}
