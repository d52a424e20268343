/*
 * Assembles in code one small enemy level and the scene that plays it: a camera, the UI root, an
 * object pool of unit prefabs, the enemy spawner and the purchase object. Build creates these in a
 * fixed order and returns the NPCManager it filled. SmallLevel only describes the waves and
 * touches no scene object. Unit makes the pool prefabs and Point makes the spawn markers.
 */
using UnityEngine;

/// <summary>
/// Builds the scene that a level needs, as Unity loads it: each object's fields are set before it
/// is activated, so Awake sees them.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// Two waves of three units in two types, five seconds apart.
    /// </summary>
    public static SubLevelInfo SmallLevel()
    {
        // The npcs counts, 2 of type 1 and 1 of type 2, add up to npc_num, the three units of each
        // wave.
        SubLevelInfo level = new SubLevelInfo { npc_num = 3, wave_num = 2, wave_interval = 5 };
        level.npcs[1] = new NpcInfo { npc_id = 1, num = 2, blood = NPCAttribute.NpcBlood01[0], damage = NPCAttribute.NpcDamage01[0] };
        level.npcs[2] = new NpcInfo { npc_id = 2, num = 1, blood = NPCAttribute.NpcBlood02[1], damage = NPCAttribute.NpcDamage02[1] };
        return level;
    }

    public static NPCManager Build()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // From here the middle spawn point (0, 0, 50) is 80 ahead and 10 below, about 80.6 away,
        // which is the npcDis an NPC standing there gets.
        camera.transform.position = new Vector3(0, 10, -30);

        GameObject ui = Inactive("UI Root");
        UIManager uiManager = ui.AddComponent<UIManager>();
        uiManager.specialEffect = new GameObject("SpecialEffect");
        uiManager.backGround = new GameObject("BackGround");
        // ShowGameWin clones this out-of-scene prefab, and the clone's name, GameWin(Clone), is
        // what Program looks for.
        uiManager.gameWinPanel = Host.Prefab("GameWin");
        ui.SetActive(true);

        GameObject pool = Inactive("ObjectBuffer");
        ObjectBuffer objectBuffer = pool.AddComponent<ObjectBuffer>();
        // Indexes 0 to 4 hold Npc1 to Npc5 with five copies each, and index 5 holds one Boss.
        objectBuffer.buffer = new Buffer[6];
        for (int i = 0; i < 5; i++)
        {
            objectBuffer.buffer[i] = new Buffer { prefab = Unit("Npc" + (i + 1)), bufferSize = 5 };
        }
        objectBuffer.buffer[5] = new Buffer { prefab = Unit("Boss"), bufferSize = 1 };
        pool.SetActive(true);

        GameObject manager = Inactive("NPCManager");
        NPCManager npcManager = manager.AddComponent<NPCManager>();
        npcManager.createPos = new[] { Point(-10, 0, 40), Point(0, 0, 50), Point(10, 0, 40) };
        npcManager.hitArrowsPrefab = Host.Prefab("Arrow").transform;
        npcManager.warnSpecialEffect = Host.Prefab("WarnEffect");
        npcManager.bossSpecialEffect = Host.Prefab("BossEffect");
        npcManager.bossWain = new AudioClip { name = "bossWain" };
        manager.SetActive(true);

        GameObject purchase = Inactive("MMPurchase");
        // Host.Prefab keeps this object out of the scene, so the component added to it gets no
        // Awake here.
        GameObject huawei = Host.Prefab("HuaWeiSDKManager");
        huawei.AddComponent<HuaWeiSDKManager>();
        purchase.AddComponent<MMPurchase>().huawei = huawei;
        purchase.SetActive(true);
        return npcManager;
    }

    public static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        // The object is switched off at once, so components added next get Awake only at
        // SetActive(true).
        go.SetActive(false);
        return go;
    }

    static GameObject Unit(string name)
    {
        GameObject unit = Host.Prefab(name);
        unit.tag = "Enemy";
        unit.layer = 15;
        unit.AddComponent<NPC>();
        unit.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        return unit;
    }

    static Transform Point(float x, float y, float z)
    {
        Transform point = new GameObject("CreatePos").transform;
        point.position = new Vector3(x, y, z);
        return point;
    }
}
