using System;

namespace ACCESS.Attributes
{
    /// <summary>
    /// Attribute that allow to specifiy groups in you GUI.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class Group : Attribute
    {
        /// <summary>
        /// Given a group name, the attribute exposes it through group.
        /// </summary>
        private readonly string _group = string.Empty;

        public Group(string group)
        {
            _group = group;
        }

        public string group
        {
            get { return _group; }
        }
    }
}
