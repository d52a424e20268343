using System.Collections.Generic;

/// <summary>
/// The player's gold, props and unlocked levels; GameData saves them.
/// </summary>
public class UserData
{
    public static UserData Instance = new UserData();

    public int gold;
    /// <summary>
    /// Count per prop_id.
    /// </summary>
    public Dictionary<int, int> props = new Dictionary<int, int>();

    public void AddGold(int gold)
    {
        this.gold += gold;
    }

    /// <summary>
    /// Each of the num props bought counts ratio times.
    /// </summary>
    public void AddUserProp(int prop_id, int num, int ratio)
    {
        int count;
        props.TryGetValue(prop_id, out count);
        props[prop_id] = count + num * ratio;
    }

    public void UnLockLevel(int level, int value)
    {
        UIManager.level[level - 1] = value;
    }
}
