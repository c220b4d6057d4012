/*
 * Keeps a list of texture atlases and, on Awake, builds each one from its imported textures and
 * XML info file using one shared material. For each atlas, CreateFromFiles clones the shared
 * material once per texture and binds each clone to the texture at the same index. LoadRects then
 * turns the info file into a name-to-region dictionary, which GetTextureRegion reads. SaveRects
 * writes that dictionary back in the same XML shape, storing each region's texture as its index in
 * the textures list, so the list order must match between saving and loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AccessAtlas;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class AccessAtlasesScript : MonoBehaviour {
    public Material atlasMaterial;
    public string atlasName;
    public List<Atlas> atlases = new List<Atlas>();

    void Awake() {
        Init();
    }

    /// <summary>
    /// Throws before any atlas is touched when no material is assigned; otherwise every atlas is
    /// built in list order, and an exception from one atlas stops the rest.
    /// </summary>
    public void Init() {
        if (atlasMaterial == null) {
            throw new Exception("Material for GUI atlas not specified");
        }

        foreach (Atlas atlas in atlases) {
            atlas.CreateFromFiles(atlasMaterial);
        }
    }

    /// <summary>
    /// Linear search that returns the first atlas whose name matches exactly, or null when none
    /// does; a duplicate name hides the later entries.
    /// </summary>
    public Atlas GetAtlas(string name) {
        foreach (Atlas a in atlases) {
            if (a.name == name) {
                return a;
            }
        }
        return null;
    }
}

namespace AccessAtlas {
    /// <summary>
    /// One XML row per region: its name, its rectangle and the position of its texture in the atlas
    /// textures list.
    /// </summary>
    public class TextureRegionInfo {
        public string name;
        public Rect rect;
        public int textureIndex;
    }

    /// <summary>
    /// Orders atlases by name with string.Compare, which is culture-sensitive and puts a null name
    /// before any non-null one.
    /// </summary>
    public class AtlasComparer : IComparer<Atlas> {
        public AtlasComparer() {}
        
        public int Compare(Atlas atlas1, Atlas atlas2) {
            return string.Compare(atlas1.name, atlas2.name);
        }
    }

    [Serializable]
    public class Atlas {
        /// <summary>
        /// Not serialized, so it stays null until LoadRects runs; SaveRects and GetTextureRegion
        /// both depend on it having been loaded.
        /// </summary>
        [NonSerialized]
        public Dictionary<string, AccessTexturePacker.TextureRegion> regions;
        
        public string name;
        public List<Texture2D> importTextures;
        public List<Material> materials;
        public List<Texture2D> textures;
        public TextAsset infoFile;
        public bool useUnityPacker = true;
        public int maxTextureSize = 2048;

        public int textureWidth = 512;
        public int textureHeight = 512;

        [HideInInspector] public bool isEditorUnfoldAtlas;
        [HideInInspector] public bool isEditorUnfoldImportTextures;
        [HideInInspector] public bool[] isEditorUnfoldTexPreview;
        
        public void Create(Material material) {
        }
        
        public string SaveRects() {
            List<TextureRegionInfo> regionsInfo = new List<TextureRegionInfo>();
            foreach (KeyValuePair<string, AccessTexturePacker.TextureRegion> iterator in regions) {
                TextureRegionInfo regionInfo = new TextureRegionInfo();
                regionInfo.name = iterator.Key;
                regionInfo.rect = iterator.Value.rect;
                // IndexOf compares by reference and yields -1 for a texture that is not in the
                // list, so only regions on listed textures can be loaded back.
                regionInfo.textureIndex = textures.IndexOf(iterator.Value.texture);
                regionsInfo.Add(regionInfo);
            }
            // Produces the same XML layout that LoadRects later reads from infoFile.
            XmlSerializer serializer = new XmlSerializer(typeof(List<TextureRegionInfo>));
            StringBuilder builder = new StringBuilder();
            TextWriter writer = new StringWriter(builder);
            serializer.Serialize(writer, regionsInfo);
            writer.Close();
            return builder.ToString();
        }

        public void LoadRects() {
            // Replaces any earlier dictionary, so reloading drops regions that are absent from the
            // current file.
            regions = new Dictionary<string, AccessTexturePacker.TextureRegion>();
            XmlSerializer serializer = new XmlSerializer(typeof(List<TextureRegionInfo>));
            TextReader reader = new StringReader(infoFile.text);
            List<TextureRegionInfo> regionsInfo = (List<TextureRegionInfo>)serializer.Deserialize(reader);
            
            foreach (TextureRegionInfo regionInfo in regionsInfo) {
                // Dictionary.Add throws on a repeated region name, and a textureIndex outside the
                // textures list throws before the region is added.
                regions.Add(regionInfo.name, new AccessTexturePacker.TextureRegion(textures[regionInfo.textureIndex], regionInfo.rect));
            }
        }
        
        public AccessTexturePacker.TextureRegion GetTextureRegion(string name) {
            // An unknown name throws KeyNotFoundException instead of returning null.
            return regions[name];
        }

        public void CreateFromFiles(Material atlasMaterial) {
            // An atlas with no textures is skipped without loading rects, which leaves regions
            // null.
            if (textures == null || textures.Count == 0) return;
            // A missing info file is fatal only in play mode; in the editor the atlas is left
            // unbuilt so it can still be set up.
            if (infoFile == null) {
                if (Application.isPlaying) {
                    throw new Exception("Texture/information files are missing for atlas '" + name + "'");
                }
                else {
                    return;
                }
            }
            if (materials == null) materials = new List<Material>();
            // Materials are matched to textures by index; missing entries are added here and null
            // slots are refilled below.
            for (int i = materials.Count; i < textures.Count; ++i) materials.Add(new Material(atlasMaterial));
            for (int i = 0; i < textures.Count; ++i) {
                Texture2D texture = textures[i];
                if (materials[i] == null) materials[i] = new Material(atlasMaterial);
                materials[i].mainTexture = texture;
                materials[i].mainTextureOffset = Vector2.zero;
                // HideAndDontSave keeps these runtime clones out of the hierarchy and out of saved
                // scenes.
                materials[i].hideFlags = HideFlags.HideAndDontSave;
            }
            // Runs last; each region it creates points at an entry of textures by index.
            LoadRects();
        }
    }
}
