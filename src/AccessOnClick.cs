/// <summary>
/// Marks an object as handling clicks; all behaviour comes from AccessEventHandler.
/// </summary>
public class AccessOnClick : AccessEventHandler {
}
