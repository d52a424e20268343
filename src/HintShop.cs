/// <summary>
/// Declares no members; everything it does comes from Shop.
/// </summary>
public class HintShop : Shop
{
}
