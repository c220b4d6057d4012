/*
 * Delivers named messages synchronously to callbacks registered under that name, in registration
 * order. Overloads taking a MessageName use its ToString, so an enum value and the equal string
 * reach the same list. MessageCall takes a snapshot of the list and skips listeners removed during
 * delivery. It drops listeners whose Unity owner has been destroyed. It invokes by reflection only
 * those callbacks whose parameters fit the arguments. An exception from a callback stops the
 * delivery, and callers get the callback's own exception rather than the reflection wrapper.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ACCESS.Message
{
    /// <summary>
    /// Именованные сообщения между объектами: доставка синхронно, в порядке регистрации
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// Parameterless callback type; MessageCall hands it no arguments whatever the caller
        /// passed.
        /// </summary>
        public delegate void AllInOne();

        private class Listener
        {
            public object owner;
            public Delegate method;
            /// <summary>
            /// Set on unregistration so a snapshot already being walked skips this listener.
            /// </summary>
            public bool removed;
        }

        private static readonly Dictionary<string, List<Listener>> _listeners = new Dictionary<string, List<Listener>>();

        public static void MessageRegister(object listener, string name, AllInOne method)
        {
            Register(listener, name, method);
        }

        /// <summary>
        /// Accepts any delegate; its parameters are matched against the arguments only at call
        /// time.
        /// </summary>
        public static void MessageRegister(object listener, MessageName name, Delegate method)
        {
            Register(listener, name.ToString(), method);
        }

        public static void MessageRegister<T>(object listener, string name, Action<T> method)
        {
            Register(listener, name, method);
        }

        public static void MessageRegister<T>(object listener, MessageName name, Action<T> method)
        {
            Register(listener, name.ToString(), method);
        }

        public static void MessageRegister<T1, T2>(object listener, string name, Action<T1, T2> method)
        {
            Register(listener, name, method);
        }

        public static void MessageRegister<T1, T2>(object listener, MessageName name, Action<T1, T2> method)
        {
            Register(listener, name.ToString(), method);
        }

        public static void MessageUnRegister(object listener, string name, AllInOne method)
        {
            UnRegister(listener, name, method);
        }

        public static void MessageUnRegister<T>(object listener, string name, Action<T> method)
        {
            UnRegister(listener, name, method);
        }

        public static void MessageUnRegister<T>(object listener, MessageName name, Action<T> method)
        {
            UnRegister(listener, name.ToString(), method);
        }

        public static void MessageUnRegister<T1, T2>(object listener, string name, Action<T1, T2> method)
        {
            UnRegister(listener, name, method);
        }

        public static void MessageUnRegister<T1, T2>(object listener, MessageName name, Action<T1, T2> method)
        {
            UnRegister(listener, name.ToString(), method);
        }

        public static void MessageCall(object sender, MessageName name, params object[] args)
        {
            MessageCall(sender, name.ToString(), args);
        }

        /// <summary>
        /// A callback whose parameters do not fit the arguments is passed over; one without
        /// parameters takes any arguments.
        /// </summary>
        public static void MessageCall(object sender, string name, params object[] args)
        {
            List<Listener> list;
            // A name nobody registered is ignored.
            if (!_listeners.TryGetValue(name, out list))
            {
                return;
            }
            // The snapshot means a listener added by a callback is first called on the next
            // MessageCall.
            foreach (Listener l in list.ToArray())
            {
                if (l.removed)
                {
                    continue;
                }
                // The cast is needed because Unity's overloaded == reports a destroyed object as
                // null, while a plain object comparison would not. Such listeners are removed for
                // good.
                if (l.owner is UnityEngine.Object && (UnityEngine.Object)l.owner == null)
                {
                    l.removed = true;
                    list.Remove(l);
                    continue;
                }
                ParameterInfo[] parameters = l.method.Method.GetParameters();
                if (parameters.Length == 0 || Fits(parameters, args))
                {
                    try
                    {
                        // DynamicInvoke with null calls a parameterless method, so extra arguments
                        // are dropped.
                        l.method.DynamicInvoke(parameters.Length == 0 ? null : args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
        }

        private static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            // The argument count must equal the parameter count exactly. An explicit null array
            // never fits a method that takes parameters.
            if (args == null || args.Length != parameters.Length)
            {
                return false;
            }
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                // A null argument fits only a parameter that is not a value type; Nullable types
                // count as value types here. For Action<RaycastHit, Transform>, (hit, transform)
                // and (hit, null) fit, while (hit) and (null, transform) do not.
                if (args[i] == null ? type.IsValueType : !type.IsInstanceOfType(args[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private static void Register(object listener, string name, Delegate method)
        {
            List<Listener> list;
            if (!_listeners.TryGetValue(name, out list))
            {
                list = new List<Listener>();
                _listeners[name] = list;
            }
            // A second identical registration under the same name is ignored.
            if (Find(list, listener, method) == null)
            {
                list.Add(new Listener { owner = listener, method = method });
            }
        }

        private static void UnRegister(object listener, string name, Delegate method)
        {
            List<Listener> list;
            if (_listeners.TryGetValue(name, out list))
            {
                Listener l = Find(list, listener, method);
                if (l != null)
                {
                    // Marking before removal makes a delivery that is already walking a snapshot
                    // skip this listener.
                    l.removed = true;
                    list.Remove(l);
                }
            }
        }

        private static Listener Find(List<Listener> list, object listener, Delegate method)
        {
            // Delegate equality needs the same target object and the same method.
            return list.Find(l => ReferenceEquals(l.owner, listener) && l.method.Equals(method));
        }
    }
}
