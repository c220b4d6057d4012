/// <summary>
/// Contract with one method, RescanHierarchy, that takes and returns nothing.
/// </summary>
public interface XGUICanRescan
{
    void RescanHierarchy();
}
