/// <summary>
/// The inventory window.
/// </summary>
public class Inventory : BaseWindow
{
}
