using System;
using System.Linq;
using UnityEngine;
using XGUISolution.Helpers;
using Xunit;

public class XGuiTests
{
    static floatLayouted F(float v, bool percent = false) { return new floatLayouted { value = v, inPercents = percent }; }

    // A scene object as a saved scene holds it: fields set while inactive, then activated.
    internal static T Make<T>(string text, float x, float y, float w, float h, Component parent = null, Action<T> set = null) where T : XGUIContainer
    {
        var go = new GameObject { name = text };
        go.SetActive(false);
        if (parent) go.transform.parent = parent.transform;
        var c = go.AddComponent<T>();
        var p = c.containerSettings.position;
        p.x = F(x); p.y = F(y); p.width = F(w); p.height = F(h);
        c.guiContent.text = text;
        if (set != null) set(c);
        go.SetActive(true);
        return c;
    }

    internal static void Mouse(float x, float y) { Host.MouseMove(x, Screen.height - y); }

    internal static string Drawn(string part) { return Host.Drawn.FirstOrDefault(l => l.Contains(part)); }
}
