/// <summary>
/// Declares nothing; opening and closing work as in Shop.
/// </summary>
public class ReviveShop : Shop
{
}
