/*
 * Holds a bitmap font set up in the inspector: its name, its BMFont text description and its page
 * texture. CreateFromFiles parses the text into a FontInfo and gives the texture to a material
 * copied from the one passed in. FontInfo.Parse reads the text line by line. It keeps only integer
 * key=value pairs and uses the first word as the line's tag, so only "common" and "char" lines are
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace AccessBmFont {
    /// <summary>
    /// A bitmap font: its description in the BMFont text format and its page texture.
    /// </summary>
    [Serializable]
    public class FontData {
        public string name;
        public TextAsset fontFile;
        public Texture2D texture;

        /// <summary>
        /// Not saved with the object; filled only by CreateFromFiles.
        /// </summary>
        [NonSerialized] public FontInfo info;
        [NonSerialized] public Material material;

        public void CreateFromFiles(Material fontMaterial) {
            if (fontFile == null) {
                throw new Exception("Description file is missing for font '" + name + "'");
            }
            info = FontInfo.Parse(fontFile.text);
            // The copy is made once, leaving the shared fontMaterial untouched; a second call only
            // re-parses and re-assigns the texture.
            if (material == null) material = new Material(fontMaterial);
            material.mainTexture = texture;
        }
    }

    public class FontCommon {
        public int LineHeight;
        /// <summary>
        /// A default of 1 keeps UV divisions by ScaleW and ScaleH finite when the text has no
        /// common line.
        /// </summary>
        public int ScaleW = 1;
        public int ScaleH = 1;
    }

    public class FontChar {
        public int X, Y, Width, Height, XOffset, YOffset, XAdvance;
    }

    public class FontInfo {
        public FontCommon Common = new FontCommon();
        public Dictionary<int, FontChar> Chars = new Dictionary<int, FontChar>();

        /// <summary>
        /// Reads the "common" and "char" lines; each line is a tag and key=value pairs.
        /// </summary>
        public static FontInfo Parse(string text) {
            FontInfo info = new FontInfo();
            // With CRLF text each line keeps a trailing '\r'. The regex ignores it, and Trim
            // removes it before the tag is read.
            foreach (string line in text.Split('\n')) {
                Dictionary<string, int> v = new Dictionary<string, int>();
                // Only integer values match, so quoted values like face="..." are skipped, and
                // padding=1,2,3,4 yields padding=1. A repeated key keeps its last value.
                foreach (Match m in Regex.Matches(line, "(\\w+)=(-?\\d+)")) {
                    v[m.Groups[1].Value] = int.Parse(m.Groups[2].Value);
                }
                string tag = line.Trim().Split(' ')[0];
                if (tag == "common") {
                    // A common or char line missing any of the read keys throws
                    // KeyNotFoundException. A later common line replaces an earlier one.
                    info.Common = new FontCommon { LineHeight = v["lineHeight"], ScaleW = v["scaleW"], ScaleH = v["scaleH"] };
                }
                else if (tag == "char") {
                    // A repeated id keeps the last char line.
                    info.Chars[v["id"]] = new FontChar { X = v["x"], Y = v["y"], Width = v["width"], Height = v["height"],
                        XOffset = v["xoffset"], YOffset = v["yoffset"], XAdvance = v["xadvance"] };
                }
            }
            return info;
        }
    }
}
