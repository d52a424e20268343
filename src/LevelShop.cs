/// <summary>
/// Adds nothing to Shop and declares no members of its own.
/// </summary>
public class LevelShop : Shop
{
}
