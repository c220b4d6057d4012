/// <summary>
/// Marks an object as handling presses; all behaviour comes from AccessEventHandler.
/// </summary>
public class AccessOnPress : AccessEventHandler {
}
