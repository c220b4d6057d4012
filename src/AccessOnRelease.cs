/// <summary>
/// Marks an object as handling releases; all behaviour comes from AccessEventHandler.
/// </summary>
public class AccessOnRelease : AccessEventHandler {
}
