using System.Collections;

/// <summary>
/// One enemy type of a wave: num units of npc_id with these stats.
/// </summary>
public class NpcInfo
{
    public int npc_id;
    public int num;
    public float blood;
    public float damage;
    public bool boss;
}

/// <summary>
/// The level being played: wave_num waves of npc_num units each, drawn from npcs (NpcInfo
/// values), wave_interval seconds apart.
/// </summary>
public class SubLevelInfo
{
    public int npc_num;
    public Hashtable npcs = new Hashtable();
    public int wave_num;
    public float wave_interval;
}

public class GameLevel
{
    public static SubLevelInfo current_sub_level_info;
}
