/*
 * Parameterless Save and Load, unlike iStatesDB, which passes the state list.
 */
namespace ACCESS.FSM.Save
{
    public interface iStatesProvider
    {
        void Save();

        void Load();
    }
}
