/*
 * Base scroll container that only declares the serializable auto-layout options
 * XGUIScrollViewMobile passes to CalculateAutoLayoutSize.
 */
using System;
using UnityEngine;
using XGUISolution.Helpers;

/// <summary>
/// ScrollView container
/// </summary>
public class XGUIScrollView : XGUIContainer
{
    [Serializable]
    public class AutoLayoutSettings
    {
        public bool autoLayouting;
        public bool inPercents;
        public bool m_inPercents;
        public int maxContainersPerLine = 1;
        public float horizontalPadding = 3.0f; // %
        public float verticalPadding = 10.0f; // %

    }
}
