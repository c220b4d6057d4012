/*
 * Stores and returns a list of FSMStates values as a whole.
 */
using System.Collections.Generic;

namespace ACCESS.FSM.Save
{
    public interface iStatesDB
    {
        void Save(List<FSMStates> states);

        List<FSMStates> Load();
    }
}
