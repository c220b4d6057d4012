// Stand-in for the Unity engine (not the real engine): a font with every printable character.
namespace UnityEngine {
	public class Font : Object {
		internal Font() { }
		public bool HasCharacter(char c) { return !char.IsControl(c); }
	}
}
