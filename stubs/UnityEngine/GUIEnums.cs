// Stand-in for the Unity engine (not the real engine): small IMGUI enums.
namespace UnityEngine {
	public enum FocusType { Keyboard = 1, Passive = 2 }
	public enum ScaleMode { ScaleAndCrop = 1, ScaleToFit = 2 }
	public enum TextAnchor { UpperLeft = 0 }
	public enum FontStyle { }
}
