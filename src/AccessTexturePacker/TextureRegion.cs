/*
 * Pairs a texture with a rectangle inside it to name one packed image; Set retargets an existing
 * instance in place.
 */
using UnityEngine;

namespace AccessTexturePacker {
	public class TextureRegion {
		public Texture2D texture;
		public Rect rect;

		public TextureRegion() {}

		public TextureRegion(Texture2D _texture, Rect _rect) {
			texture = _texture;
			rect = _rect;
		}

		public void Set(Texture2D _texture, Rect _rect) {
			texture = _texture;
			rect = _rect;
		}
	}
}
