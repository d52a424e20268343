/*
 * Drives NPCManager through the small level that TestScene.Level builds, advancing simulated time
 * with Host.Run and Host.Step and reading the statics that NPCManager, UIManager and PlayerManager
 * share. Timings are pinned by bracketing: one run stops just before an expected change and the
 * next run passes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NPCManagerTests
{
    /// <summary>
    /// SceneNpc keeps empty slots as null, so only its non-null entries are live NPCs.
    /// </summary>
    static NPC[] Live()
    {
        return NPCManager.SceneNpc.Where(n => n != null).ToArray();
    }

    [Fact]
    public void LevelPlaysItsWavesToTheWinPanel()
    {
        TestScene.Level();
        Host.Run(3);
        // Three seconds in, the first wave has three NPCs: two counted under leftNpcNum index 1
        // and one under index 2.
        Assert.Equal(2, NPCManager.leftNpcNum[1]);
        Assert.Equal(1, NPCManager.leftNpcNum[2]);
        Assert.Equal(3, Live().Length);
        foreach (NPC npc in Live())
        {
            Assert.Equal("Npc" + npc.npc_id + "(Clone)", npc.gameObject.name);
            Assert.Same(npc, NPCManager.SceneNpc[npc.index]);
        }
        // There is one SpecialEffect child per wave spawned so far, and two after the second wave.
        Assert.Equal(1, UIManager.SpecialEffect.transform.childCount);
        Assert.Equal(NPCManager.EnemyState.WaitNextWave, NPCManager.enemyState);
        Assert.True(RenderSettings.ambientLight.b > RenderSettings.ambientLight.r);

        // The second wave starts between 6.9 and 7.2 seconds of running, and index 1 then rises
        // from 2 to 4 while the first wave is still alive.
        Host.Run(3.9f);
        Assert.Equal(1, NPCManager.currentWaveNum);
        Host.Run(0.3f);
        Assert.Equal(2, NPCManager.currentWaveNum);
        Assert.Equal(4, NPCManager.leftNpcNum[1]);

        Host.Run(3);
        Assert.Equal(6, Live().Length);
        Assert.Equal(2, UIManager.SpecialEffect.transform.childCount);
        foreach (NPC npc in Live())
        {
            npc.Hit(1000);
        }
        Assert.Equal(0, NPCManager.currentSceneNpcSum);
        // After the last kill, level 2 unlocks within 2.5 seconds, but the win panel appears only
        // between 6.5 and 7.5 seconds.
        Host.Run(2.5f);
        Assert.Equal(1, UIManager.level[2]);
        Host.Run(4);
        Assert.Null(GameObject.Find("GameWin(Clone)"));
        Host.Run(1);
        Assert.NotNull(GameObject.Find("GameWin(Clone)"));
    }

    [Fact]
    public void BossStageGivesStarsAndTheWinPanel()
    {
        TestScene.Level();
        Host.Step(0.02f);
        // Jumping to wave 7 in WaitNPC makes the next steps spawn the boss.
        NPCManager.currentWaveNum = 7;
        NPCManager.enemyState = NPCManager.EnemyState.WaitNPC;
        string output = TestScene.Output(() => Host.Run(0.04f));
        Assert.Contains("[sound] bossWain", output);
        Assert.Equal("Boss(Clone)", NPCManager.BossObj.name);
        Assert.Same(NPCManager.BossObj.transform, PlayerManager.playerTarget);
        // Boss invincibility ends about two seconds after the boss appears.
        Host.Run(1.9f);
        Assert.True(UIManager.bossInvincible);
        Host.Run(0.2f);
        Assert.False(UIManager.bossInvincible);

        // Destroying the boss through the pool counts as beating it: at 75 HP it puts two stars in
        // slot 6, unlocks level 7 and brings the win panel between 2.94 and 3.14 seconds later.
        PlayerManager.playerHP = 75;
        ObjectBuffer.DestroyBufferObject(NPCManager.BossObj);
        Host.Run(0.04f);
        Assert.Null(PlayerManager.playerTarget);
        Assert.Equal(2, UIManager.levelStarNum[6]);
        Assert.Equal(1, UIManager.level[7]);
        Host.Run(2.9f);
        Assert.Null(GameObject.Find("GameWin(Clone)"));
        Host.Run(0.2f);
        Assert.NotNull(GameObject.Find("GameWin(Clone)"));
    }

    [Fact]
    public void StarsAreKeptAtTheBestPerGameMode()
    {
        TestScene.Level();
        Host.Step(0.02f);
        NPCManager.currentWaveNum = 3;
        // Rows are HP, game mode and the stars expected at slot 2: 40 HP earns none and unlocks
        // nothing, 95 earns three, a later 75 keeps the three, and 75 in mode 1 writes two to
        // levelStarNum02.
        foreach (var (hp, mode, kept, kept02) in new[] { (40f, 0, 0, 0), (95f, 0, 3, 0), (75f, 0, 3, 0), (75f, 1, 3, 2) })
        {
            PlayerManager.playerHP = hp;
            UIManager.gameModeVal = mode;
            NPCManager.enemyState = NPCManager.EnemyState.AddWave;
            Host.Step(0.02f);
            Assert.Equal(kept, UIManager.levelStarNum[2]);
            Assert.Equal(kept02, UIManager.levelStarNum02[2]);
            Assert.Equal(kept > 0 ? 1 : 0, UIManager.level[3]);
        }
    }

    [Fact]
    public void TouchSelectsTargetElseNearestOnScreen()
    {
        TestScene.Level();
        Host.Run(1.1f);
        NPC a = NPCManager.SceneNpc[0];
        NPC b = NPCManager.SceneNpc[1];
        // Without touches, a at z 20 is chosen over b at (10, 10, 18), b wins once it is at (0,
        // 10, 15), and b at z −35 leaves no target even though a has not moved.
        a.transform.position = new Vector3(0, 10, 20);
        b.transform.position = new Vector3(10, 10, 18);
        Host.Step(0.02f);
        Assert.Same(a.transform, PlayerManager.playerTarget);
        b.transform.position = new Vector3(0, 10, 15);
        Host.Step(0.02f);
        Assert.Same(b.transform, PlayerManager.playerTarget);
        b.transform.position = new Vector3(0, 10, -35);
        Host.Step(0.02f);
        Assert.Null(PlayerManager.playerTarget);

        a.transform.position = new Vector3(0, 10, 0);
        b.transform.position = new Vector3(-8, 10, -10);
        // The second touch is the centre of the stub camera's 800 by 480 screen, so its ray runs
        // along +z: x = (400 / 800 × 2 − 1) = 0, and y likewise.
        Host.touches = new[] { new Touch { position = new Vector2(100, 100) }, new Touch { position = new Vector2(400, 240) } };
        Host.Step(0.02f);
        Transform arrow = GameObject.Find("Arrow(Clone)").transform;
        Assert.Same(a.transform, arrow.parent);
        Assert.Equal(new Vector3(0, 9, 0), arrow.localPosition);
        Assert.Same(a.transform, PlayerManager.playerTarget);
        Host.Step(0.02f);
        Assert.Same(a.transform, PlayerManager.playerTarget);

        // Killing the selected NPC clears the selection and unhooks and hides the arrow in one
        // step, and the next step falls back to b.
        a.Hit(1000);
        Host.Step(0.02f);
        Assert.Null(UIManager.selectPlayerTarget);
        Assert.Null(arrow.parent);
        Assert.False(arrow.gameObject.active);
        Host.Step(0.02f);
        Assert.Same(b.transform, PlayerManager.playerTarget);
    }

    [Fact]
    public void WaveRulesHold()
    {
        NPCManager manager = new NPCManager();
        Assert.Equal(new[] { 0, 4, 38, -1 }, new[] { 1, 5, 103, 6 }.Select(manager.NpcIdToObjectBufferId));

        // The manager is created with new rather than added to an object, so the rule is checked
        // by direct calls: nextWaveTime is 6 after the first check, and the call after 6.1 seconds
        // allows a wave and moves it to 11.1.
        Host.Reset();
        GameLevel.current_sub_level_info = LevelScene.SmallLevel();
        Host.Step(1);
        Assert.False(manager.isAllowNextWave());
        Assert.Equal(6, manager.nextWaveTime);
        Host.Step(5);
        Assert.False(manager.isAllowNextWave());
        Host.Step(0.1f);
        Assert.True(manager.isAllowNextWave());
        Assert.Equal(11.1f, manager.nextWaveTime, 3);
    }
}
