/// <summary>
/// Marks an object as handling mouse drags; all behaviour comes from AccessEventHandler.
/// </summary>
public class AccessOnMouseDrag : AccessEventHandler {
}
