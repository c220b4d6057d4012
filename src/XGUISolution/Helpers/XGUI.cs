using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;


#region XGUI enums class
/// <summary>
/// A XGUI enums class.
/// </summary>
public class XGUIContainerEnums : MonoBehaviour {

	/// <summary>
	/// This internal class declare a enum with samples layout anchor settings.
	/// </summary>
	public enum LayoutAnchor {
  		/// <summary>
  		/// Values 1 to 9 run left to right, top to bottom. none is 0, the default for an unset
  		/// field.
  		/// </summary>
  		UpperLeft = 1, UpperCenter = 2, UpperRight = 3,
  		MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6,
  		LowerLeft = 7, LowerCenter = 8, LowerRight = 9,
		none = 0
  	}

  	/// <summary>
  	/// This internal class declare a enum with rotation mirror color settings.
  	/// </summary>
  	public enum RotationMirrorSetting {
  		MirrorLeftRight = 1, MirrorTopBottom = 2, none = 0
  	}
}
#endregion

namespace XGUISolution.Helpers {
#region Helpers
	public static class RegexUtility {
		/// <summary>
		/// \d* also matches "&lt;size=&gt;". That tag yields no capture, because the inner \d+
		/// finds nothing in it.
		/// </summary>
		private static readonly Regex SizeTagRegex = new Regex(@"(<size=\d*>)");
		private static readonly Regex SizeValueFromSizeTagRegex = new Regex(@"\d+");

		/// <summary>
		/// Yields the digit run of each "&lt;size=N&gt;" tag in input order.
		/// "a&lt;size=12&gt;b&lt;size=8&gt;" yields "12" then "8". Because this is an iterator, the
		/// null check runs on the first MoveNext, not when the method is called.
		/// </summary>
		public static IEnumerable<Capture> ExtraxtSizeTagDigits(string input) {
			if (input == null) {
				throw new ArgumentNullException("input");
			}

			MatchCollection sizeTagMatches = SizeTagRegex.Matches(input);
			int sizeTagMatchIndex = 0;
			int sizeTagMatchCount = sizeTagMatches.Count;
			while (sizeTagMatchIndex < sizeTagMatchCount) {
				Match sizeTagMatch = sizeTagMatches[sizeTagMatchIndex];

				CaptureCollection sizeTagMatchCaptures = sizeTagMatch.Captures;
				int sizeTagCaptureIndex = 0;
				int sizeTagCapturesCount = sizeTagMatchCaptures.Count;
				while (sizeTagCaptureIndex < sizeTagCapturesCount) {
					Capture sizeTagCapture = sizeTagMatchCaptures[sizeTagCaptureIndex];

					// The search is limited to the tag's own span, so digits elsewhere in the
					// input are never picked up.
					Match sizeValueMatch = SizeValueFromSizeTagRegex.Match(input, sizeTagCapture.Index, sizeTagCapture.Length);
					CaptureCollection sizeValueMatchCaptures = sizeValueMatch.Captures;
					int sizeValueCaptureIndex = 0;
					int sizeValueCaptureCount = sizeValueMatchCaptures.Count;
					while (sizeValueCaptureIndex < sizeValueCaptureCount) {
						yield return sizeValueMatchCaptures[sizeValueCaptureIndex];
						sizeValueCaptureIndex ++;
					}
					sizeTagCaptureIndex ++;
				}
				sizeTagMatchIndex ++;
			}
		}
	}
#endregion
}

#region XGUI 3D Screen
/// <summary>
/// A XGUI 3D screen.
/// </summary>
[ExecuteInEditMode]
public class XGUI3DScreen : MonoBehaviour {
	public XGUIOnGUI xGuiOnGuiController;
	public Material materialWithRenderTexture;

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() {
		// This runs every frame, edit mode included, so a replaced render texture reaches the
		// material without any further setup.
		if (xGuiOnGuiController && materialWithRenderTexture.mainTexture != xGuiOnGuiController.settings3D.renderTexture) {
			materialWithRenderTexture.mainTexture = xGuiOnGuiController.settings3D.renderTexture;
		}

		//On mouse over detect
		if (xGuiOnGuiController) {
			RaycastHit hit; 
			// Only this object's own collider is tested, within 1000 units of the main camera.
			if (collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000.0f)) {
				Vector2 textureCoord = hit.textureCoord;
				// GUI coordinates grow downward while texture v grows upward, so v is flipped
				// before it is sent. A hit at v = 0.25 is reported as 0.75.
				textureCoord.y = 1.0f - textureCoord.y;
				// DontRequireReceiver keeps the call silent when nothing handles
				// MouseOver3DScreen.
				xGuiOnGuiController.SendMessage("MouseOver3DScreen", textureCoord, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
#endregion

#region XGUI behaviour
/// <summary>
/// A XGUI behaviour. This class provides a template for pretreatment and easy access for container
/// component settings.
/// </summary>
public class XBehaviour : MonoBehaviour {

	private XGUIGetterContainer cachedXGet;

	/// <summary>
	/// Gets the <see cref="XGUIGetterContainer"/>. Lazy loading.
	/// </summary>
	/// <value>The X get.</value>
	public XGUIGetterContainer XGet {
		get {
			// The getter container is created on first use and then reused for this object's
			// lifetime.
			return cachedXGet ?? (cachedXGet = new XGUIGetterContainer(gameObject));
		}
	}
}

/// <summary>
/// A XGUI getter contener for fast container loading.
/// </summary>
public class XGUIGetterContainer {

	private GameObject go;
	private XGUIContainer cachedContainer;
	private XGUIToggle cachedToggle;
	private XGUIButton cachedButton;
	private XGUILabel cachedLabel;
	private XGUITextField cachedTextField;
	private XGUIPasswordField cachedPasswordField;
	private XGUIIntField cachedIntField;
	private XGUIFloatField cachedFloatField;
	private XGUIOnGUI cachedOnGUI;
	private XGUIButtonUnityMessage cachedButtonUnity;
	private XGUI3DScreen cachedScreen3D;
	private XGUIColorPicker cachedColorPicker;
	private XGUIHorizontalSlider cachedHorizontalSlider;
	private XGUIVerticalSlider cachedVerticalSlider;
	private XGUIMaterial cachedMaterial;
	private XGUIScrollViewMobile cachedScrollViewMobile;
	private XGUITextArea cachedTextArea;
	private XGUITexture cachedTexture;
	private XGUITextureWithTexCoords cachedTextureWithTexCoords;

	public XGUIGetterContainer(GameObject _go) {
		go = _go;
	}
	
	public XGUIContainer container {
		get {
			// Each component is looked up on first access and cached. A null result is not stored,
			// so an absent component is looked up again on every access.
			return(cachedContainer ?? (cachedContainer = go.GetComponent<XGUIContainer>()));
		}
	}

	public XGUIToggle toggle {
		get {
			return(cachedToggle ?? (cachedToggle = go.GetComponent<XGUIToggle>()));
		}
	}

	public XGUIButton button {
		get {
			return(cachedButton ?? (cachedButton = go.GetComponent<XGUIButton>()));
		}
	}

	public XGUILabel label {
		get {
			return(cachedLabel ?? (cachedLabel = go.GetComponent<XGUILabel>()));
		}
	}

	public XGUITextField textField {
		get {
			return(cachedTextField ?? (cachedTextField = go.GetComponent<XGUITextField>()));
		}
	}

	public XGUIPasswordField passwordField {
		get {
			return(cachedPasswordField ?? (cachedPasswordField = go.GetComponent<XGUIPasswordField>()));
		}
	}

	public XGUIIntField intField {
		get {
			return(cachedIntField ?? (cachedIntField = go.GetComponent<XGUIIntField>()));
		}
	}

	public XGUIFloatField floatField {
		get {
			return(cachedFloatField ?? (cachedFloatField = go.GetComponent<XGUIFloatField>()));
		}
	}

	public XGUIOnGUI onGUI {
		get {
			return(cachedOnGUI ?? (cachedOnGUI = go.GetComponent<XGUIOnGUI>()));	
		}
	}

	public XGUIButtonUnityMessage buttonUnity {
		get {
			return(cachedButtonUnity ?? (cachedButtonUnity = go.GetComponent<XGUIButtonUnityMessage>()));		
		}
	}

	public XGUI3DScreen screen3D {
		get {
			return(cachedScreen3D ?? (cachedScreen3D = go.GetComponent<XGUI3DScreen>()));
		}
	}

	public XGUIColorPicker colorPicker {
		get {
			return (cachedColorPicker ?? (cachedColorPicker = go.GetComponent<XGUIColorPicker>()));	
		}
	}

	public XGUIHorizontalSlider horizontalSlider {
		get {
			return (cachedHorizontalSlider ?? (cachedHorizontalSlider = go.GetComponent<XGUIHorizontalSlider>()));
		}
	}

	public XGUIVerticalSlider verticalSlider {
		get {
			return (cachedVerticalSlider ?? (cachedVerticalSlider = go.GetComponent<XGUIVerticalSlider>()));	
		}
	}

	public XGUIMaterial material {
		get {
			return (cachedMaterial ?? (cachedMaterial = go.GetComponent<XGUIMaterial>()));	
		}
	}

	public XGUIScrollViewMobile scrollViewMobile {
		get {
			return(cachedScrollViewMobile ?? (cachedScrollViewMobile = go.GetComponent<XGUIScrollViewMobile>()));
		}
	}

	public XGUITextArea textArea {
		get {
			return(cachedTextArea ?? (cachedTextArea = go.GetComponent<XGUITextArea>()));
		}
	}

	public XGUITexture texture {
		get {
			return(cachedTexture ?? (cachedTexture = go.GetComponent<XGUITexture>()));
		}
	}

	public XGUITextureWithTexCoords textureWithTexCoords {
		get {
			return(cachedTextureWithTexCoords ?? (cachedTextureWithTexCoords = go.GetComponent<XGUITextureWithTexCoords>()));
		}
	}
} 
#endregion

#region XGUI components

#region XGUI Button
/// <summary>
/// A XGUI button.
/// </summary>
[AddComponentMenu("XGUI/Button")]
public class XGUIButton : XGUIContainer {

	[HideInInspector]
	public bool drawInsideScrollView;

	/// <summary>
	/// Checks if button is pressed.
	/// </summary>
	public Action onButtonPressed;

	private bool overIn3D = false;
	private GUIStyle overStyle;

	protected bool _buttonPressed;
	protected Vector2 _buttonPressedPosition;

	/// <summary>
	/// Set by message from the 3D screen. It only lasts until the next Repaint of this button,
	/// which clears it.
	/// </summary>
	private void OnButtonOver3D() {
		overIn3D = true;
	}

	/// <summary>
	/// On XGUI OnEnable event.
	/// </summary>
	public override void OnEnable() {
		base.OnEnable();
		// Clears any press left over from before the button was disabled.
		_buttonPressed = false;
	}

	/// <summary>
	/// Calls onGUI management.
	/// </summary>
	/// <param name="current">Current event.</param>
	/// <param name="owner">XGUIContainer owner.</param>
	public override void OnXGUI(Event current, XGUIContainer owner = null) {
		if (containerSettings == null) {return;}
		guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
		// Disabled controls still draw on Repaint but ignore input events.
		if (!guiEnabledInHierarchy && current.type != EventType.Repaint) {return;}
		Rect pos = containerSettings.CalculatePosition(owner, this, current);

		if (_isInsideParentContainer) {
			GUIStyle style = GetStyle();

			SetFocusName();

			// While hovered in 3D, the button is drawn as a Box, so that frame shows the hover
			// look without taking clicks.
			if (overIn3D && current.type == EventType.Repaint) {

				if (overStyle == null) {
					overStyle = new GUIStyle(style ?? GUI.skin.button);
				}

				overStyle.normal.background = overStyle.hover.background ?? overStyle.active.background;
				GUI.Box(pos, guiContent, overStyle);
			} else if (drawInsideScrollView) {
				GUI.Box(pos, guiContent, style ?? GUI.skin.button);
				UpdateEvents(current);
			} else if (GUI.Button(pos, guiContent, style ?? GUI.skin.button)) {
				if (onButtonPressed != null) {
					onButtonPressed();
				}
			}
		
			if (overIn3D && current.type == EventType.Repaint) {
				overIn3D = false;	
				GUI.backgroundColor = Color.white;
			}

			IterateContainers(current, this, true);
		}
	}

	void UpdateEvents(Event current) {
		// The hint is containerId, so the control ID stays stable between events.
		int controlID = GUIUtility.GetControlID(containerId, FocusType.Passive);
		switch (current.GetTypeForControl(controlID)) {
		case EventType.MouseDown:
		case EventType.ContextClick:
			if (guiEnabled) {
				// A press counts only inside the last drawn rect. Setting hotControl keeps the
				// matching mouse-up routed to this control.
				if (containerSettings.GetLastCalculatedPosition().Contains(current.mousePosition)) {
					_buttonPressed = true;
					_buttonPressedPosition = current.mousePosition;
					GUIUtility.hotControl = controlID;
					current.Use();
				}
			}
			break;
		case EventType.MouseUp:
			// The callback fires only for a release inside the rect after a press that started
			// inside it.
			if (guiEnabled && _buttonPressed) {
				if (containerSettings.GetLastCalculatedPosition().Contains(current.mousePosition)) {
					_buttonPressed = false;
					if (onButtonPressed != null) {
						onButtonPressed();
					}
					GUIUtility.hotControl = 0;
					current.Use();
				} else {
					// Released outside: the press ends without a callback.
					_buttonPressed = false;
					GUIUtility.hotControl = 0;
				}
			}
			break;
		}
	}
}
#endregion

#region XGUI Button Unity Message
/// <summary>
/// A XGUI button unity message.
/// </summary>
[AddComponentMenu("XGUI/Button Unity Message")]
public class XGUIButtonUnityMessage : XGUIButton {

	/// <summary>
	/// The unity messages.
	/// </summary>
	public string[] unityMessages;

	/// <summary>
	/// The target objects.
	/// </summary>
	public GameObject[] targetObjects;

	/// <summary>
	/// Send the message upwards.
	/// </summary>
	public bool sendMessageUpwards;

	/// <summary>
	/// Similar to <see cref="SendMessage(string, SendMessageOptions)"/>, but instead will send the message to 
	/// target parents.
	/// </summary>
	public SendMessageOptions sendMessageOptions;
	
	/// <summary>
	/// Starts this instance.
	/// </summary>
	public override void Start() {
		base.Start();
		// Subscribed in Start, so any handler assigned before Start runs first.
		onButtonPressed += SendMessages;
	}

	/// <summary>
	/// Sends the messages.
	/// </summary>
	private void SendMessages() {
		int targetCount = targetObjects != null ? targetObjects.Length : 0;
		// Messages form the outer loop: the first message goes to every target, then the second,
		// and so on. Null targets are skipped, and null or empty arrays send nothing.
		for (int messageCount = unityMessages != null ? unityMessages.Length : 0, i = 0; i < messageCount; i ++) {
			for (int j = 0; j < targetCount; j ++) {
				if (sendMessageUpwards && targetObjects[j] != null) {
					targetObjects[j].SendMessageUpwards(unityMessages[i], sendMessageOptions);
				} else if (targetObjects[j] != null) {
					targetObjects[j].SendMessage(unityMessages[i], sendMessageOptions);
				}
			}
		}
	}
}
#endregion

#region XGUI Color Picker
/// <summary>
/// A XGUI color picker.
/// </summary>
[AddComponentMenu ("XGUI/ColorPicker")]
public class XGUIColorPicker : XGUIContainer {
	/// <summary>
	/// The selected color.
	/// </summary>
	public Color selectedColor;
	private Vector2 mousePosition;

	/// <summary>
	/// Calls onGUI management.
	/// </summary>
	/// <param name="current">Current event.</param>
	/// <param name="owner">XGUIContainer owner.</param>
	public override void OnXGUIEnd(Event current, XGUIContainer owner) {
		base.OnXGUIEnd(current, owner);
		CheckColorPalette(current);
	}

	private void CheckColorPalette(Event current) {
		if (guiContent.image == null) {return;}
		// Converts the GUI mouse point into texture pixel space, counted from the rect's
		// bottom-left because GetPixel's y grows upward. For a 64x64 rect at (100,50) and the
		// mouse at (110,60), the result is (10, 64 - 60 + 50 = 54). This assumes the texture is
		// drawn at one pixel per GUI unit.
		mousePosition = new Vector2((int)(current.mousePosition.x - containerSettings.GetLastCalculatedPosition().x), (int)(containerSettings.GetLastCalculatedPosition().height  - current.mousePosition.y + containerSettings.GetLastCalculatedPosition().y));
		// mousePosition is refreshed on every event, but a colour is only sampled while the
		// pointer is inside the rect.
		if (!containerSettings.GetLastCalculatedPosition().Contains(current.mousePosition)) {return;}
		switch (current.type) {
		case EventType.MouseDown:
		case EventType.MouseUp:
		case EventType.MouseDrag:
			Texture2D tex = guiContent.image as Texture2D;
			// GetPixel needs a readable Texture2D.
			selectedColor = tex.GetPixel((int)mousePosition.x, (int)mousePosition.y);
			break;
		}
	}
}
#endregion

#region XGUI Float Field
/// <summary>
/// A XGUI float field.
/// </summary>
[AddComponentMenu("XGUI/Float Field")]
[ExecuteInEditMode]
public class XGUIFloatField : XGUITextField {

	private const string _strF = "f";

	/// <summary>
	/// The float value.
	/// </summary>
	public float fieldValue;

	/// <summary>
	/// Maximum digits after dot.
	/// </summary>
	[Range(0, 7)]
	public int maxDigitsAfterDot = 2;
	
	/// <summary>
	/// On XGUI OnEnable event.
	/// </summary>
	public override void OnEnable() {
		if (guiContent != null) {
			// The format string is "f" plus the digit count. With maxDigitsAfterDot = 2, 3.14159
			// shows as "3.14"; with 0 it shows as "3".
			guiContent.text = fieldValue.ToString(_strF + maxDigitsAfterDot, CultureInfo.InvariantCulture);
			shadowSettings.shadowGuiContent.text = guiContent.text;
		}
		base.OnEnable();
	}

	/// <summary>
	/// Sets the float field value.
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetFieldValue(float value) {
		fieldValue = value;
		// The default ToString is used here, not the "f" format. The next Repaint reparses the
		// text.
		guiContent.text = value.ToString(CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Calls onGUI management.
	/// </summary>
	/// <param name="current">Current event.</param>
	/// <param name="owner">XGUIContainer owner.</param>
	public override void OnXGUI(Event current, XGUIContainer owner = null) {
		guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
		if (!guiEnabledInHierarchy && current.type != EventType.Repaint) {return;}
		Rect pos = containerSettings.CalculatePosition(owner, this, current);
		GUIStyle  style = GetStyle();
		Color  col = GUI.color;
		
		if (current.type == EventType.Repaint) {
			if (guiContent.text != string.Empty) {
				// Every character except digits, dots and minus signs is stripped, so "1,5a" becomes
				// "15". Text with two dots survives this step but fails TryParse, and then falls back
				// to the last good fieldValue.
				guiContent.text = Regex.Replace(guiContent.text, @"[^0-9.-]", string.Empty);
				float ff;
				if (float.TryParse(guiContent.text, NumberStyles.Float, CultureInfo.InvariantCulture, out ff)) {
					fieldValue = ff;
				} else {
					guiContent.text = fieldValue.ToString(_strF + maxDigitsAfterDot, CultureInfo.InvariantCulture);
				}
			}
			if (shadowSettings.drawShadow) {
				// When the shadow is on, empty or unparsable text is replaced by the formatted
				// fieldValue, so the field never stays blank.
				if (shadowSettings.shadowGuiContent.text != guiContent.text || guiContent.text == string.Empty) {
					float ff;
					if (! float.TryParse(guiContent.text, NumberStyles.Float, CultureInfo.InvariantCulture, out ff)) {
						guiContent.text = fieldValue.ToString(_strF + maxDigitsAfterDot, CultureInfo.InvariantCulture);
						shadowSettings.shadowGuiContent.text = guiContent.text;
					} else {
						fieldValue = ff;
					}
				}
				GUI.color = shadowSettings.GetColor(guiColor);
				Rect shadowPosMinus = new Rect(pos);
				shadowPosMinus.xMin += shadowSettings.shadowOffset.x;
				shadowPosMinus.yMin += shadowSettings.shadowOffset.y;
				// The shadow is drawn disabled so it takes no input away from the real field drawn
				// over it.
				GUI.enabled = false;
				GUI.Label(shadowPosMinus, shadowSettings.shadowGuiContent, style ?? GUI.skin.textField);
				GUI.enabled = true;
				GUI.color = col;
			}
		}

		SetFocusName();
		guiContent.text = GUI.TextField(pos, guiContent.text, style ?? GUI.skin.textField);

		GetIsFocused(pos, current);

		IterateContainers(current, this, true);
	}
}
#endregion

#region XGUI Horizontal Slider
/// <summary>
/// A XGUI horizontal slider.
/// </summary>
[AddComponentMenu("XGUI/Slider Horizontal")]
public class XGUIHorizontalSlider : XGUIContainer {

	public float sliderValue;

	public float minValue;

	public float maxValue = 10.0f;

	public bool drawAsIntSlider;

	[ShowExtendedGUISkin("skin")]
	public string thumbStyle = "horizontalsliderthumb"; 

	/// <summary>
	/// On XGUI OnEnable event.
	/// </summary>
	public override void OnEnable() {
		base.OnEnable();
		if (containerSettings != null && string.IsNullOrEmpty(containerSettings.guiStyleName)) {
			// Falls back to the skin's horizontal slider style when no style name is set.
			containerSettings.guiStyleName = "horizontalslider";
		}
	}

	/// <summary>
	/// Calls onGUI management.
	/// </summary>
	/// <param name="current">Current event.</param>
	/// <param name="owner">XGUIContainer owner.</param>
	public override void OnXGUI(Event current, XGUIContainer owner) {
		guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
		if (!guiEnabledInHierarchy && current.type != EventType.Repaint) {return;}
		if (containerSettings == null) {return;}
		Rect pos = containerSettings.CalculatePosition(owner, this, current);
		// Insets the track from the container rect. A 200x40 rect at (0,0) becomes x = 10, y = 20
		// - 6 = 14, width 185, height 20.
		pos.x += 10.0f;
		pos.y += pos.height / 2.0f - 6.0f;
		pos.width -= 15.0f;
		pos.height /= 2.0f;
		Rect sliderThumbPos = pos;
		// The thumb offset scales sliderValue against maxValue only. With value 5, max 10 and
		// width 185, the thumb sits at +92.5 - 2.5 = 90.
		sliderThumbPos.x += sliderValue * (pos.width / maxValue) - 2.5f; 
		GUIStyle sliderStyle = GetStyle();
		GUIStyle sliderThumbStyle = GetStyle(thumbStyle); 
		SetFocusName();
		sliderValue = GUI.HorizontalSlider(pos, sliderValue, minValue, maxValue, sliderStyle, sliderThumbStyle);
		if (drawAsIntSlider) {
			// Rounding happens after the GUI call, so the stored value is always whole while
			// drawAsIntSlider is set.
			sliderValue = Mathf.RoundToInt(sliderValue);
		}
		IterateContainers(current, this, true);
	}
}	
#endregion

#region XGUI Int Field
/// <summary>
/// A XGUI int field.
/// </summary>
[AddComponentMenu("XGUI/Int Field")]
public class XGUIIntField : XGUITextField {

	/// <summary>
	/// The int field value.
	/// </summary>
	public int fieldValue;
	
	/// <summary>
	/// On XGUI OnEnable event.
	/// </summary>	
	public override void OnEnable() {
		if (guiContent != null) {
			guiContent.text = "" + fieldValue;
		}
		if (shadowSettings != null) {
			// Keeps the shadow text in step with the value shown on enable.
			shadowSettings.shadowGuiContent.text = guiContent.text;
		}
		base.OnEnable();
	}
	
	/// <summary>
	/// Sets the int field value.
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetFieldValue(int value) {
		guiContent.text = value.ToString();
		fieldValue = value;
	}
	
	/// <summary>
	/// Calls onGUI management.
	/// </summary>
	/// <param name="current">Current event.</param>
	/// <param name="owner">XGUIContainer owner.</param>
	public override void OnXGUI(Event current, XGUIContainer owner = null) {
		guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
		if (!guiEnabledInHierarchy && current.type != EventType.Repaint) {return;}
		Rect pos = containerSettings.CalculatePosition(owner, this, current);
		if (_isInsideParentContainer) {
			GUIStyle  style = GetStyle();
			Color  col = GUI.color;

			if (current.type == EventType.Repaint) {
				if (guiContent.text != string.Empty) {
					int result;
					// Whole-text parsing means a leading minus such as "-12" is accepted. Text
					// that fails to parse, like "12a", is cut down to its digits ("12"), and that
					// value is picked up on the next Repaint.
					if (int.TryParse(guiContent.text, out result)) {
						fieldValue = result;
					} else {
						guiContent.text = Regex.Replace(guiContent.text, @"[^0-9]", string.Empty);
					}
				}
				if (shadowSettings.drawShadow) {
					if (shadowSettings.shadowGuiContent.text != guiContent.text) {
						shadowSettings.shadowGuiContent.text = guiContent.text;
					}
					GUI.color = shadowSettings.GetColor(guiColor);
					Rect shadowPosMinus = new Rect(pos);
					shadowPosMinus.xMin += shadowSettings.shadowOffset.x;
					shadowPosMinus.yMin += shadowSettings.shadowOffset.y;
					GUI.enabled = false;
					GUI.Label(shadowPosMinus, shadowSettings.shadowGuiContent, style ?? GUI.skin.textField);
					GUI.enabled = true;
					GUI.color = col;
				}
			}

			SetFocusName();
			guiContent.text = XGUI.TextField(pos, guiContent.text, style ?? GUI.skin.textField, ref IsFocus);
			GetIsFocused(pos, current);
			IterateContainers(current, this, true);
		}
	}
}
#endregion

#region XGUI Label
/// <summary>
/// A XGUI label.
/// </summary>
[AddComponentMenu("XGUI/Label")]
public class XGUILabel : XGUIContainer {

	/// <summary>
	/// The shadow settings.
	/// </summary>
	public Shadow shadowSettings;

	/// <summary>
	/// Calls onGUI management.
	/// </summary>
	/// <param name="current">Current event.</param>
	/// <param name="owner">XGUIContainer owner.</param>
	public override void OnXGUI(Event current, XGUIContainer owner = null) {
		guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
		if (!guiEnabledInHierarchy && current.type != EventType.Repaint) {return;}
		Rect pos = containerSettings.CalculatePosition(owner, this, current);
		// Top-level labels are always drawn. Nested labels are drawn only while inside their
		// parent.
		if (owner == null || _isInsideParentContainer) {
			if (current.type == EventType.Repaint) {
				GUIStyle  style = GetStyle();
				Color  col = GUI.color;
				if (shadowSettings.drawShadow && current.type == EventType.Repaint) {
					if (shadowSettings.shadowGuiContent.text != guiContent.text || guiContent.text == string.Empty) {
						shadowSettings.shadowGuiContent.text = guiContent.text;
					}
					GUI.color = shadowSettings.GetColor(guiColor);
					if (shadowSettings.autoUpdateText) {
						shadowSettings.shadowGuiContent.text = guiContent.text;
					}
					if (shadowSettings.autoUpdateImage) {
						shadowSettings.shadowGuiContent.image = guiContent.image;
					}
					Rect shadowPosMinus = new Rect(pos);
					shadowPosMinus.xMin += shadowSettings.shadowOffset.x;
					shadowPosMinus.yMin += shadowSettings.shadowOffset.y;
					GUI.Label(shadowPosMinus, shadowSettings.shadowGuiContent, style ?? GUI.skin.label);
					GUI.color = col;
				}
				SetFocusName();
				GUI.Label(pos, guiContent, style ?? GUI.skin.label);
			}
			IterateContainers(current, this, true);
		}
	}

	/// <summary>
	/// A XGUI shadow.
	/// </summary>
	[System.Serializable]
	public class Shadow {
		/// <summary>
		/// Enable or disable shadow drawing.
		/// </summary>
		public bool drawShadow;
		
		/// <summary>
		/// The default shadow content.
		/// </summary>
		[ShowExtendedGUIContent]
		public GUIContent shadowGuiContent;
		
		/// <summary>
		/// Auto update text.
		/// </summary>
		public bool autoUpdateText = true;
		
		/// <summary>
		/// Auto update image.
		/// </summary>
		public bool autoUpdateImage = true;
		
		/// <summary>
		/// Shadow offset position.
		/// </summary>
		public Vector2 shadowOffset = new Vector2(2, 2);

		[SerializeField]
		private Color shadowColor = Color.black;

		internal Color GetColor(Color color) {
			// The shadow keeps its own RGB but takes its alpha from the content colour, so it
			// fades together with the label.
			return new Color(shadowColor.r, shadowColor.g, shadowColor.b, color.a);
		}
	}
}
#endregion

#region XGUI Material
/// <summary>
/// A XGUI material.
/// </summary>
[AddComponentMenu("XGUI/Material")]
public class XGUIMaterial : XGUIContainer {

	/// <summary>
	/// Assign the material here.
	/// </summary>
	public Material material;

	/// <summary>
	/// Flag if the material should be rendered only in GUI.Repaint event.
	/// In some cases this can be turnded off.
	/// </summary>
	private bool useOnlyGuiRepaint = true;

	/// <summary>
	/// Tiling on X axis, used when the <see cref="pixelPerfect"/> property is turned on.
	/// </summary>
	[Range(1.0f, 10.0f)]
	public float tilingX = 1.0f;

	/// <summary>
	/// Tiling on Y axis, used when the <see cref="pixelPerfect"/> property is turned on.
	/// </summary>
	[Range(1.0f, 10.0f)]
	public float tilingY = 1.0f;

	/// <summary>
	/// Flag which specified to scale material to pixel perfect anchor settings.
	/// </summary>
	public bool pixelPerfect = true;

	/// <summary>
	/// Calls onGUI management.
	/// </summary>
	/// <param name="current">Current event.</param>
	/// <param name="owner">XGUIContainer owner.</param>
	public override void OnXGUI(Event current, XGUIContainer owner) {
		guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
		if ((!guiEnabledInHierarchy && current.type != EventType.Repaint) || material == null) {return;}
		Rect pos = containerSettings.CalculatePosition(owner, this, current);
		if (owner == null || _isInsideParentContainer) {
			// GL drawing happens only on Repaint. Other events still reach children, which
			// IterateContainers runs inside a group at pos.
			if (useOnlyGuiRepaint && current.type != EventType.Repaint) {
				IterateContainers(current, this, true);
				return;
			}
			if (containerSettings == null || material.mainTexture == null) {return;}
			float tx = material.mainTexture.width;
			float ty = material.mainTexture.height;
			if (pixelPerfect) {
				// Tiling is the rect size over the texture size, times the tiling factor. A
				// 256-wide rect with a 128-wide texture and tilingX 1 repeats the texture twice.
				tx = pos.width / material.mainTexture.width * tilingX;
				ty = pos.height / material.mainTexture.height * tilingY;
			}
			// Push/PopMatrix keeps the GL state used by later IMGUI drawing unchanged.
			GL.PushMatrix();
			material.SetPass(0);
			GL.Begin(GL.QUADS);
			// A disabled material panel is drawn at half the alpha of guiColor.
			GL.Color(GUI.enabled && guiEnabled ? guiColor : new Color(guiColor.r, guiColor.g, guiColor.b, guiColor.a * 0.5f));
			// The quad runs bottom-left, top-left, top-right, bottom-right. v = 0 is mapped to the
			// rect's bottom edge, so the texture is not flipped.
			GL.TexCoord2(0.0f, 0);
			GL.Vertex3(pos.xMin, pos.yMax, 0);
			GL.TexCoord2(0.0f, ty);
			GL.Vertex3(pos.xMin, pos.yMin, 0);
			GL.TexCoord2(tx, ty);
			GL.Vertex3(pos.xMax, pos.yMin, 0);
			GL.TexCoord2(tx, 0);
			GL.Vertex3(pos.xMax, pos.yMax, 0);
			GL.End();
			GL.PopMatrix();
			IterateContainers(current, this, true);
		}
	}
}
#endregion

#region XGUI Vertical Slider
#endregion

#endregion

#region XGUI Object
/// <summary>
/// A XGUI object.
/// </summary>
public class XGUIObject : MonoBehaviour {
	// Containers that belongs to this XGUI object
	[HideInInspector]
	public List<XGUIContainer> containers = new List<XGUIContainer>();
	
	/// <summary>
	/// Adds the container.
	/// </summary>
	/// <param name="cnt">Cnt.</param>
	public void AddContainer(XGUIContainer cnt) {
		// An object never lists itself as its own container.
		if (cnt == this) {return;}
		if (!containers.Contains(cnt)) {
			containers.Add(cnt);
			// Clear empty objects
			containers = containers.Where((c, cc) => c != null).ToList();
			// OrderBy is stable, so containers with the same drawingOrder keep their insertion
			// order.
			containers = containers.OrderBy(c => c.containerSettings.drawingOrder).ToList();
		}
	}
	
	/// <summary>
	/// Removes the container.
	/// </summary>
	/// <param name="cnt">Cnt.</param>
	public void RemoveContainer(XGUIContainer cnt) {
		if (containers.Contains(cnt)) {
			containers.Remove(cnt);
			// Clear empty objects
			containers = containers.Where((c, cc) => c != null).ToList();
			containers = containers.OrderBy(c => c.containerSettings.drawingOrder).ToList();
		}
	}
	
	/// <summary>
	/// Sets the new drawning order for container.
	/// </summary>
	/// <param name="cnt">Cnt.</param>
	public void SetNewDrawningOrderForContainer(XGUIContainer cnt) {
		if (containers.Contains(cnt)) {
			// Clear empty objects
			containers = containers.Where((c, cc) => c != null).ToList();
			// Called after a container's drawingOrder changes, so the list is re-sorted without
			// adding or removing anything.
			containers = containers.OrderBy(c => c.containerSettings.drawingOrder).ToList();
		}
	}
}
#endregion
