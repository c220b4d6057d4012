/*
 * Holds the font list and a shared text material, builds every font from its files in Init, and
 * finds fonts by name.
 */
using System;
using System.Collections.Generic;
using AccessBmFont;
using UnityEngine;

public class AccessFontsScript : MonoBehaviour {

	private static AccessFontsScript instance;
	/// <summary>
	/// Looks the component up lazily the first time this is read and runs Init on it; Awake also
	/// runs Init, so reading this before Awake runs Init twice.
	/// </summary>
	public static AccessFontsScript Instance {
		get {
			if (!instance) {
				instance = (AccessFontsScript)FindObjectOfType(typeof(AccessFontsScript));
				if (instance != null) instance.Init();
			}
			return instance;
		}
	}
    
    public Material fontMaterial;
    public List<FontData> fonts = new List<FontData>();
    public int numFonts;
    [HideInInspector] public bool isNumFontsEdited;

    void Awake() {
        if(!instance) instance = this;
        Init();
    }
    public void Init() {
        if (fontMaterial == null) {
            throw new Exception("Material for GUI text not specified");
        }
        foreach (FontData font in fonts) {
            font.CreateFromFiles(fontMaterial);
        }
    }

    public FontData GetFont(string fontName) {
        foreach (FontData font in fonts) {
            if (font.name == fontName) {
                return font;
            }
        }
        return null;
    }
}
