/*
 * Removes subscriptions made by Register, handing the listener, the same message name and the
 * method to Manager.MessageUnRegister.
 */
using ACCESS.Message;

namespace ACCESS.Event
{
    public static class UnRegister
    {
        /// <summary>
        /// Each name here is the same literal used in Register and Call, so changing one string
        /// means changing it in all three classes.
        /// </summary>
        public static void OnOver(object listener, Manager.AllInOne method)
        {
            Manager.MessageUnRegister(listener, "AGUI_OnOver", method);
        }

        public static void OnPress(object listener, Manager.AllInOne method)
        {
            Manager.MessageUnRegister(listener, "AGUI_OnPress", method);
        }

        public static void OnClick(object listener, Manager.AllInOne method)
        {
            Manager.MessageUnRegister(listener, "AGUI_OnClick", method);
        }

        public static void OnRelease(object listener, Manager.AllInOne method)
        {
            Manager.MessageUnRegister(listener, "AGUI_OnRelease", method);
        }

        public static void OnDrag(object listener, Manager.AllInOne method)
        {
            Manager.MessageUnRegister(listener, "AGUI_OnDrag", method);
        }
    }
}
