using UnityEngine;

/// <summary>
/// The start: plays the host's part for one small level. It steps frames, stands in for the
/// player's shells by hitting PlayerManager.playerTarget twice a second, and prints the waves,
/// spawns, kills and the win panel.
/// </summary>
public static class Program
{
    public static int Main()
    {
        GameLevel.current_sub_level_info = LevelScene.SmallLevel();
        LevelScene.Build();
        UIManager.gameState = UIManager.GameState.run;

        NPC[] seen = new NPC[NPCManager.npcUpperLimit];
        int wave = 0;
        for (int frame = 1; frame <= 2000; frame++)
        {
            Host.Step(0.05f);
            if (NPCManager.currentWaveNum != wave)
            {
                wave = NPCManager.currentWaveNum;
                Debug.Log("t=" + Time.time.ToString("0.00") + " wave " + wave + " of " + GameLevel.current_sub_level_info.wave_num);
            }
            for (int i = 0; i < seen.Length; i++)
            {
                if (NPCManager.SceneNpc[i] != seen[i])
                {
                    NPC npc = NPCManager.SceneNpc[i] ?? seen[i];
                    string what = NPCManager.SceneNpc[i] != null ? " spawned npc " + npc.npc_id + " in slot " + i + " at " + npc.transform.position : " killed npc " + npc.npc_id + " in slot " + i;
                    Debug.Log("t=" + Time.time.ToString("0.00") + what + ", ambient " + RenderSettings.ambientLight);
                    seen[i] = NPCManager.SceneNpc[i];
                }
            }
            if (frame % 10 == 0 && PlayerManager.playerTarget != null)
            {
                PlayerManager.playerTarget.GetComponent<NPC>().Hit(5);
            }
            if (GameObject.Find("GameWin(Clone)") != null)
            {
                Debug.Log("t=" + Time.time.ToString("0.00") + " win panel open, level[" + NPCManager.currentWaveNum + "] = " + UIManager.level[NPCManager.currentWaveNum]);
                return 0;
            }
        }
        Debug.Log("no win panel");
        return 1;
    }
}
