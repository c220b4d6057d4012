/*
 * Subscribes a listener's Manager.AllInOne method to one of the five pointer message names that
 * Call sends, through Manager.MessageRegister; the methods differ only in the name string.
 */
using ACCESS.Message;

namespace ACCESS.Event
{
    public static class Register
    {
        /// <summary>
        /// The matching UnRegister method takes the same listener and method to end this
        /// subscription.
        /// </summary>
        public static void OnOver(object listener, Manager.AllInOne method)
        {
            Manager.MessageRegister(listener, "AGUI_OnOver", method);
        }

        public static void OnPress(object listener, Manager.AllInOne method)
        {
            Manager.MessageRegister(listener, "AGUI_OnPress", method);
        }

        public static void OnClick(object listener, Manager.AllInOne method)
        {
            Manager.MessageRegister(listener, "AGUI_OnClick", method);
        }

        public static void OnRelease(object listener, Manager.AllInOne method)
        {
            Manager.MessageRegister(listener, "AGUI_OnRelease", method);
        }

        public static void OnDrag(object listener, Manager.AllInOne method)
        {
            Manager.MessageRegister(listener, "AGUI_OnDrag", method);
        }
    }
}
