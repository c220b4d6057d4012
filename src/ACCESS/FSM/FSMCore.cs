/*
 * Keeps the set of active FSMStates and tells registered listeners when a state is switched on or
 * off. States are grouped into machines by the enum name up to its last '_'; SetStateActive
 * switches off every other active state of the same machine before switching on the new one. For
 * example, "Menu_Main" and "Menu_Settings" share the machine "Menu". "Idle" and "Idle_Open" also
 * share one, because a name without '_' is its own machine name. Listeners are stored with the
 * owner, the callback and the states they watch, and each changed state is reported to every
 * listener that lists it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ACCESS.FSM
{
    /// <summary>
    /// Активные состояния приложения. Состояния с общей частью имени до последнего '_' образуют
    /// один автомат: в нём активно не больше одного состояния.
    /// </summary>
    public static class FSMCore
    {
        /// <summary>
        /// One registration: the callback runs only for changes of a state found in states.
        /// </summary>
        private class Listener
        {
            public object owner;
            public Action<FSMStates> method;
            public FSMStates[] states;
        }

        /// <summary>
        /// SetStateActive keeps at most one state per machine in this set.
        /// </summary>
        private static readonly HashSet<FSMStates> _active = new HashSet<FSMStates>();
        private static readonly List<Listener> _listeners = new List<Listener>();

        private static string Machine(FSMStates state)
        {
            string name = state.ToString();
            int last = name.LastIndexOf('_');
            return last < 0 ? name : name.Substring(0, last);
        }

        public static void SetActive(FSMStates state, object sender)
        {
            SetStateActive(state, sender);
        }

        public static void SetStateActive(FSMStates state, object sender)
        {
            List<FSMStates> changed = new List<FSMStates>();
            // For "Menu_Main", LastIndexOf finds the '_' at index 4, so the machine is "Menu".
            string machine = Machine(state);
            foreach (FSMStates other in Enum.GetValues(typeof(FSMStates)))
            {
                // States switched off are recorded before the new one, so listeners hear them
                // first. If state was already active, only the removals are reported.
                if (other != state && Machine(other) == machine && _active.Remove(other))
                {
                    changed.Add(other);
                }
            }
            if (_active.Add(state))
            {
                changed.Add(state);
            }
            foreach (FSMStates s in changed)
            {
                // A fresh snapshot for each changed state lets callbacks register or unregister
                // while delivery is in progress. Contains skips a listener that an earlier
                // callback removed.
                foreach (Listener l in _listeners.ToArray())
                {
                    if (Array.IndexOf(l.states, s) >= 0 && _listeners.Contains(l))
                    {
                        l.method(s);
                    }
                }
            }
        }

        public static bool IsActive(FSMStates state)
        {
            return _active.Contains(state);
        }

        public static bool IsAnyStateActive(FSMStates[] states)
        {
            // A null array counts as no active state and gives false.
            if (states != null)
            {
                foreach (FSMStates s in states)
                {
                    if (_active.Contains(s))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static void RegisterForStateChange(object listener, Action<FSMStates> method, FSMStates[] states)
        {
            // A second identical registration is ignored. It matches only with the same owner
            // reference, an equal delegate and the same states in the same order.
            if (Find(listener, method, states) == null)
            {
                _listeners.Add(new Listener { owner = listener, method = method, states = states });
            }
        }

        public static void UnRegisterForStateChange(object listener, Action<FSMStates> method, FSMStates[] states)
        {
            // When nothing matches, Find returns null and List.Remove(null) changes nothing.
            _listeners.Remove(Find(listener, method, states));
        }

        private static Listener Find(object listener, Action<FSMStates> method, FSMStates[] states)
        {
            return _listeners.Find(l => ReferenceEquals(l.owner, listener) && l.method.Equals(method) && l.states.SequenceEqual(states));
        }
    }
}
