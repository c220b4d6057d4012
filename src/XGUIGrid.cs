/*
 * Draws a full-screen line grid with immediate-mode GL when the grid settings enable it, building
 * one shared hidden line material on first use.
 */
using UnityEngine;

public static class XGUIGrid
{
    private static Material lineMaterial;

    public static void Draw()
    {
        XGUISettings.XGUIGridSettings gridSettings = XGUISettings.Instance.GridSettings;

        if(!gridSettings.Enabled)
        {
            return;
        }

        // vertical lines
        for(int i = 0; i < Screen.width; i += 1 + gridSettings.Offset)
        {
            // Lines are Offset + 1 pixels apart, so Offset 0 draws every column and Offset 9 draws
            // every tenth.
            DrawLine(new Vector2(i, 0), new Vector2(i, Screen.height), gridSettings.Color);
        }

        // horizontal lines
        for(int i = 0; i < Screen.height; i += 1 + gridSettings.Offset)
        {
            DrawLine(new Vector2(0, i), new Vector2(Screen.width, i), gridSettings.Color);
        }
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color)
    {
        if(!lineMaterial)
        {
            // Built from inline shader source that blends by source alpha and turns off depth
            // writes, culling and fog.
            lineMaterial = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {   BindChannels { Bind \"Color\",color }   Blend SrcAlpha OneMinusSrcAlpha   ZWrite Off Cull Off Fog { Mode Off }} } }");
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }

        // SetPass must come before GL.Begin so the material applies to the line vertices.
        lineMaterial.SetPass(0);

        GL.Begin(GL.LINES);

        GL.Color(color);
        GL.Vertex3(pointA.x, pointA.y, 0);
        GL.Vertex3(pointB.x, pointB.y, 0);
        GL.End();
    }
}
