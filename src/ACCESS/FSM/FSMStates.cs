/*
 * Flat set of application states, grouped by name prefix: ASTRAHAN mode, server, video, secure
 * video, sound, info-plane set and camera-movement states, then mouse drag, screen orientation and
 * calendar states. Every member carries an explicit integer, so reordering members changes no
 * numeric value, while editing one changes what any cast or numeric comparison sees.
 */
namespace ACCESS.FSM
{
    /// <summary>
    /// Состояния работы приложения
    /// </summary>
    public enum FSMStates
    {
        ASTRAHAN_MODE_CLIENT = 849386318,
        ASTRAHAN_MODE_SERVER = 798783619,
        ASTRAHAN_SERVER_CONNECTED = 1980197292,
        ASTRAHAN_SERVER_DISCONNECTED = -2034154508,
        ASTRAHAN_SERVER_WAITING = -1163138705,
        ASTRAHAN_VIDEO_ON = -2013450935,
        ASTRAHAN_VIDEO_OFF = -1462380392,
        ASTRAHAN_VIDEOSECURE_ON = 2087995849,
        ASTRAHAN_VIDEOSECURE_OFF = 1176167642,
        ASTRAHAN_SOUND_ON = 1817528465,
        ASTRAHAN_SOUND_OFF = -2085442779,
        ASTRAHAN_INFOPLANES_SET0 = -429118919,
        ASTRAHAN_INFOPLANES_SET1 = -1830510856,
        ASTRAHAN_INFOPLANES_SET2 = -1642926971,
        ASTRAHAN_INFOPLANES_SET3 = 1060635743,
        ASTRAHAN_INFOPLANES_SET4 = 138045870,
        ASTRAHAN_INFOPLANES_SET5 = 1042232591,
        ASTRAHAN_INFOPLANES_SET6 = -1210019699,
        ASTRAHAN_INFOPLANES_SET7 = -930778926,
        ASTRAHAN_CAMERA_MOVEMENT_AUTO = 1627912823,
        ASTRAHAN_CAMERA_MOVEMENT_MANUAL = -1693340416,
        ASTRAHAN_CAMERA_MOVEMENT_TRANSITION = 1452731847,
        /// <summary>
        /// Zero, so default(FSMStates) and any unset field read as NONE.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// The two drag members use the small values -2 and 1, unlike the large values used
        /// elsewhere in this enum.
        /// </summary>
        Mouse_Mobile_OnDragEnable = -2,
        Mouse_Mobile_OnDragDisable = 1,
        Orientation_Portrait = 1508499988,
        Orientation_PortraitUpsideDown = -25155503,
        Orientation_LandscapeLeft = -1558747217,
        Orientation_LandscapeRight = 1755686086,
        Calendar_None = -912786935,
        Calendar_Title = 424430393,
        Calendar_January = -1438047314,
        Calendar_February = -1476485551,
        Calendar_March = -3791898,
        Calendar_April = -1661916189,
        Calendar_May = 1121016231,
        Calendar_June = -1861329990,
        Calendar_July = -543583378,
        Calendar_August = 1252132173,
        Calendar_September = 49701343,
        Calendar_October = 1631988144,
        Calendar_November = -220736491,
        Calendar_December = 679821167,
    }
}
