/// <summary>
/// A Shop with no members of its own; all its behaviour is inherited.
/// </summary>
public class MoneyGoldShop : Shop
{
}
