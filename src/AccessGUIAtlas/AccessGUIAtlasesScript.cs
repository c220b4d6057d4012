/*
 * Keeps a list of GUI atlases whose packed regions are looked up by style name and style state,
 * and builds each one on Awake from its textures and XML info file with a shared material. For
 * each atlas, CreateFromFiles clones the material per texture and binds clone i to texture i.
 * LoadRects then groups the XML rows into a style-to-state-to-region map. GetTextureRegion reads
 * that map, and SaveRects flattens it back into rows, recording each texture by its index in the
 * textures list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AccessGUIAtlas;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class AccessGUIAtlasesScript : MonoBehaviour {
    public Material atlasMaterial;
    public GUISkin skin;
    
    public bool useUnityPacker = true;
    public int maxTextureSize = 2048;
    public List<GUIAtlas> atlases = new List<GUIAtlas>();

    public int textureWidth = 512;
    public int textureHeight = 512;
    
    void Awake() {
        Init();
    }
    
    /// <summary>
    /// Fails before building anything when the material is missing; atlases are then built in list
    /// order.
    /// </summary>
    public void Init() {
        if (atlasMaterial == null) {
            throw new Exception("Material for GUI atlas not specified");
        }
        
        foreach (GUIAtlas atlas in atlases) {
            atlas.CreateFromFiles(atlasMaterial);
        }
    }
    
    /// <summary>
    /// Returns the first atlas with this exact name, or null.
    /// </summary>
    public GUIAtlas GetAtlas(string name) {
        foreach (GUIAtlas a in atlases) {
            if (a.name == name) {
                return a;
            }
        }
        return null;
    }
}

namespace AccessGUIAtlas {
    /// <summary>
    /// One XML row per style and state pair; textureIndex is the position of the region's texture
    /// in textures.
    /// </summary>
    public class StyleTextureRegionInfo {
        public string styleName;
        public AccessStyleState styleState;
        public Rect rect;
        public int textureIndex;
    }

    /// <summary>
    /// Compares by name with string.Compare, so any sort using it is culture-sensitive.
    /// </summary>
    public class GUIAtlasComparer : IComparer<GUIAtlas> {
        public GUIAtlasComparer() {}
        
        public int Compare(GUIAtlas atlas1, GUIAtlas atlas2) {
            return string.Compare(atlas1.name, atlas2.name);
        }
    }

    [Serializable]
    public class GUIAtlas {
        /// <summary>
        /// The outer key is the style name and the inner key the state; this stays null until
        /// LoadRects runs.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<AccessStyleState, AccessTexturePacker.TextureRegion>> styleRegions;

        public string name;
        public List<Material> materials;
        public List<Texture2D> textures;
        public TextAsset infoFile;

        [HideInInspector] public bool isEditorUnfoldAtlas;
        [HideInInspector] public bool[] isEditorUnfoldTexPreview;
        
        static void ClearGUIState(GUIStyleState state) {
        }

        /// <summary>
        /// Walks every style in the skin and hands each of its eight states (normal, active, hover
        /// and focused, plain and "on") to ClearGUIState.
        /// </summary>
        public static void ClearGUISkin(GUISkin skin) {
            IEnumerator i = skin.GetEnumerator();
            while (i.MoveNext()) {
                GUIStyle style = (GUIStyle)i.Current;
                ClearGUIState(style.normal);
                ClearGUIState(style.active);
                ClearGUIState(style.hover);
                ClearGUIState(style.focused);
                ClearGUIState(style.onNormal);
                ClearGUIState(style.onActive);
                ClearGUIState(style.onHover);
                ClearGUIState(style.onFocused);
            }
        }

        public void Create(Material material, GUISkin skin, int maxTextureSize, int textureWidth = 0, int textureHeight = 0) {
        }
        
        public string SaveRects() {
            List<StyleTextureRegionInfo> regionsInfo = new List<StyleTextureRegionInfo>();
            // Flattens the two-level map: a style with three states gives three rows that share
            // one styleName.
            foreach (KeyValuePair<string, Dictionary<AccessStyleState, AccessTexturePacker.TextureRegion>> iterator in styleRegions) {
                foreach (KeyValuePair<AccessStyleState, AccessTexturePacker.TextureRegion> iterator2 in iterator.Value) {
                    StyleTextureRegionInfo regionInfo = new StyleTextureRegionInfo();
                    regionInfo.styleName = iterator.Key;
                    regionInfo.styleState = iterator2.Key;
                    regionInfo.rect = iterator2.Value.rect;
                    regionInfo.textureIndex = textures.IndexOf(iterator2.Value.texture);
                    regionsInfo.Add(regionInfo);
                }
            }
            XmlSerializer serializer = new XmlSerializer(typeof(List<StyleTextureRegionInfo>));
            StringBuilder builder = new StringBuilder();
            TextWriter writer = new StringWriter(builder);
            serializer.Serialize(writer, regionsInfo);
            writer.Close();
            return builder.ToString();
        }

        public void LoadRects() {
            styleRegions = new Dictionary<string, Dictionary<AccessStyleState, AccessTexturePacker.TextureRegion>>();
            XmlSerializer serializer = new XmlSerializer(typeof(List<StyleTextureRegionInfo>));
            TextReader reader = new StringReader(infoFile.text);
            List<StyleTextureRegionInfo> regionsInfo = (List<StyleTextureRegionInfo>)serializer.Deserialize(reader);
            
            foreach (StyleTextureRegionInfo regionInfo in regionsInfo) {
                // The first row for a style creates its inner map, so rows ("button", NORMAL) and
                // ("button", HOVER) end up as one outer entry with two states.
                if (!styleRegions.ContainsKey(regionInfo.styleName)) {
                    styleRegions.Add(regionInfo.styleName, new Dictionary<AccessStyleState,AccessTexturePacker.TextureRegion>());
                }
                Dictionary<AccessStyleState, AccessTexturePacker.TextureRegion> states = styleRegions[regionInfo.styleName];
                // Add throws when the same style and state appear twice in the file.
                states.Add(regionInfo.styleState, new AccessTexturePacker.TextureRegion(textures[regionInfo.textureIndex], regionInfo.rect));
            }
        }
        
        /// <summary>
        /// Checks both levels itself, so a missing style or state fails with a message naming them
        /// rather than a bare KeyNotFoundException.
        /// </summary>
        public AccessTexturePacker.TextureRegion GetTextureRegion(string style, AccessStyleState state) {
            if (!styleRegions.ContainsKey(style)) {
                throw new Exception("GUI atlas doesn't contain style '" + style + "'");
            }
            Dictionary<AccessStyleState, AccessTexturePacker.TextureRegion> states = styleRegions[style];
            if (!states.ContainsKey(state)) {
                throw new Exception("GUI atlas doesn't contain state '" + state + "' for style '" + style + "'");
            }
            return states[state];
        }

        public void CreateFromFiles(Material atlasMaterial) {
            // No textures means there is nothing to build, and styleRegions stays null.
            if (textures == null || textures.Count == 0) return;
            // A missing info file throws only while playing; in edit mode the atlas is simply left
            // unbuilt.
            if (infoFile == null) {
                if (Application.isPlaying) {
                    throw new Exception("Texture/information files are missing for atlas '" + name + "'");
                }
                else {
                    return;
                }
            }
            if (materials == null) materials = new List<Material>();
            // Grows the materials list to one clone per texture; existing non-null materials are
            // reused and only retargeted below.
            for (int i = materials.Count; i < textures.Count; ++i) materials.Add(new Material(atlasMaterial));
            for (int i = 0; i < textures.Count; ++i) {
                Texture2D texture = textures[i];
                if (materials[i] == null) materials[i] = new Material(atlasMaterial);
                materials[i].mainTexture = texture;
                materials[i].mainTextureOffset = Vector2.zero;
                // The clones are hidden and are never saved with the scene.
                materials[i].hideFlags = HideFlags.HideAndDontSave;
            }
            // Rects load after the materials are bound and use the same textures list for index
            // lookup.
            LoadRects();
        }
    }
}
