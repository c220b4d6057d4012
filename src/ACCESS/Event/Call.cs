/*
 * Sends the five pointer messages through Manager.MessageCall under fixed names, all from one
 * private static sender object, so they match the listeners added through Register.
 */
using ACCESS.Message;

namespace ACCESS.Event
{
    public static class Call
    {
        private static object _caller = new object();

        public static void OnOver()
        {
            Manager.MessageCall(_caller, "AGUI_OnOver");
        }

        public static void OnPress(int button = 0)
        {
            // Button 0 sends the message with no argument; any other button passes its number as
            // an extra argument.
            if (button == 0)
            {
                Manager.MessageCall(_caller , "AGUI_OnPress");
            }
            else
            {
                Manager.MessageCall(_caller, "AGUI_OnPress", button);
            }
        }

        public static void OnClick()
        {
            Manager.MessageCall(_caller, "AGUI_OnClick");
        }

        public static void OnRelease()
        {
            Manager.MessageCall(_caller, "AGUI_OnRelease");
        }

        public static void OnDrag()
        {
            Manager.MessageCall(_caller, "AGUI_OnDrag");
        }
    }
}
