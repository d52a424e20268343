/*
 * Runs each sub-level as a state machine that advances once per frame in Update, and only while
 * UIManager.gameState is run. It builds and shuffles a spawn list from the level data, then spawns
 * one enemy per second from pooled objects at random spawn points. Next it waits on a wave timer
 * or for the enemy slots to empty, and finally spawns a boss or ends the level with a star rating
 * and a delayed win screen. Spawned enemies live in the static SceneNpc slot array, which
 * AddSceneNpc fills and RemoveSceneNpc clears; the clear checks and the targeting all scan it.
 * While waves run, a touch picks the player's target by raycast, and without one the nearest
 * on-screen enemy is chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPCManager : MonoBehaviour
{
    /// <summary>
    /// States of the spawning machine; Update has a case for every state except Win, so in Win the
    /// machine idles until the state is changed elsewhere.
    /// </summary>
    public enum EnemyState
    {
        AddWave = 0,
        NPCUnits,               //NPC单位数量
        CNPC,                   //开始创建NPC
        WaitNPC,                //等NPC被杀掉
        WaitNextWave,           //等下一波
        CBoss,                  //创建Boss
        WaitBoss,               //等Boss被杀掉
        WaitMinBoss,
        WaitResult,
        Win,
    }

	/// <summary>
	/// Spawn points; each enemy and the boss picks one at random, so the array must not be empty.
	/// </summary>
	public Transform[] createPos;

    public AudioClip bossWain;
    
    public GameObject warnSpecialEffect;
    public GameObject bossSpecialEffect;
    
    /// <summary>
    /// Set true when each wave is built and cleared once the first enemy of that wave exists, so
    /// the warning effect plays once per wave.
    /// </summary>
    private bool warnTip = true;

    /// <summary>
    /// 关卡最大敌人数量.
    /// </summary>
	public static NPC[] SceneNpc = new NPC[30];
    /// <summary>
    /// 销毁npc子弹.
    /// </summary>
    public static bool destroyNPCBullet;
    /// <summary>
    /// 当前关上关波数.
    /// </summary>
    public static int currentWaveNum = 1;
    /// <summary>
    /// 当前场景剩余敌人数量.
    /// </summary>
    public static int currentSceneNpcSum = 0;
    /// <summary>
    /// 当前场景最大敌人数量.
    /// </summary>
    public static int npcUpperLimit = 30;
    /// <summary>
    /// Shared current state; Start resets it to NPCUnits so each scene begins by building its first
    /// wave.
    /// </summary>
    public static NPCManager.EnemyState enemyState = NPCManager.EnemyState.NPCUnits;
    /// <summary>
    /// Seconds left in the current ambient-light fade; AmbientLight counts it down and resets it to
    /// 3 when the fade ends.
    /// </summary>
    private float ambientTime = 3;
    public static bool stopSentRay;
    /// <summary>
    /// Spawn order for the current wave, one entry per enemy to create; CreateNpc reads it by the
    /// running count of enemies created this wave.
    /// </summary>
    public static List<NpcInfo> npc_info_list;
    /// <summary>
    /// Count of queued enemies per npc_id, stored as boxed ints; counts add up across waves, since
    /// only Start recreates the table.
    /// </summary>
    public static Hashtable leftNpcNum;    
    private int[]   npcUnits;

    private int minBossNum;
    /// <summary>
    /// Enemies spawned so far in the current wave; reset when the wave is built.
    /// </summary>
    private int currentWaveCreatedNpcSum;
    /// <summary>
    /// Time.time at which the next wave may start; 0 means the timer has not been armed yet (see
    /// isAllowNextWave).
    /// </summary>
    public float nextWaveTime;

    public Ray ray;
    public RaycastHit hit;
    public Transform hitArrowsPrefab;
    /// <summary>
    /// Single arrow marker, created on the first touch selection and then moved between targets.
    /// </summary>
    private Transform hitArrows;
    /// <summary>
    /// Wave size from the level data, used both as the spawn stop point and as the denominator of
    /// the ambient colour ratio.
    /// </summary>
    private int waveNpcNum;

    /// <summary>
    /// Current boss object; WaitBoss polls it, so CreateBoss must have set it before that state
    /// runs.
    /// </summary>
    public static GameObject BossObj;
    /// <summary>
    /// While true, Update fades the ambient light toward ambientValue every frame.
    /// </summary>
    bool changeAmbient = false;
    private Color ambientValue = new Color();
    /// <summary>
    /// Time.time after which CreateNpc may spawn again.
    /// </summary>
    private float nextCreate;
    /// <summary>
    /// Seconds between spawns.
    /// </summary>
    private float creatTime = 1f;

    /// <summary>
    /// Resets the shared per-level state; static fields otherwise keep their values from one scene
    /// load to the next.
    /// </summary>
    void Start()
    {
        leftNpcNum = new Hashtable();

        npc_info_list = new List<NpcInfo>();

        currentSceneNpcSum = 0;
        currentWaveNum = 1;
        enemyState = EnemyState.NPCUnits;
    }

    void Update()
    {
        // Nothing advances while the game is paused or in a shop, because the whole machine runs
        // only in the run state.
        if (UIManager.gameState == UIManager.GameState.run)
        {
            if (changeAmbient)
            {
                AmbientLight();
            }
            switch (enemyState)
            {
                // Builds the next wave: clears the invincibility and bullet flags, expands each
                // NpcInfo into num copies so the list length equals the total enemy count,
                // shuffles the list, then starts spawning on the next frame.
                case NPCManager.EnemyState.NPCUnits:
                    UIManager.bossInvincible = false;
                    UIManager.currentLevelInvincible = false;
                    destroyNPCBullet = false;

                    currentWaveCreatedNpcSum = 0;

                    // npc_num must not be larger than the number of entries built below, since
                    // CreateNpc reads one list entry per spawn until it reaches this count.
                    waveNpcNum = GameLevel.current_sub_level_info.npc_num;


                    npc_info_list = new List<NpcInfo>();
                    foreach (DictionaryEntry kv in GameLevel.current_sub_level_info.npcs)
                    {
                        NpcInfo npc_info = kv.Value as NpcInfo;
                        // Example: an entry with num 3 and npc_id 2 adds three list items and
                        // raises leftNpcNum[2] by 3.
                        for (int i = 0; i < npc_info.num; i++)
                        {
                            npc_info_list.Add(npc_info);

                            // The Hashtable returns null for a missing key, which marks the first
                            // enemy of that id.
                            if (leftNpcNum[npc_info.npc_id] == null)
                            {
                                leftNpcNum[npc_info.npc_id] = 1;
                            }
                            else
                            {
                                leftNpcNum[npc_info.npc_id] = (int)leftNpcNum[npc_info.npc_id] + 1;
                            }
                        }
                    }

                    // Shuffling randomises which enemy type each spawn produces.
                    Utils.Shuffle<NpcInfo>(npc_info_list);

                    UIManager.isShowWaveTip = true;
                    warnTip = true;
                    enemyState = NPCManager.EnemyState.CNPC;
                    PlayerManager.tankInvincible = false;

                    break;

                // Spawns at most one enemy per call and keeps targeting live while the wave comes
                // in.
                case NPCManager.EnemyState.CNPC:
                    CreateNpc();
                    // The currentSceneNpcSum > 0 check holds the warning back until at least one
                    // enemy exists.
                    if (warnTip && currentSceneNpcSum > 0)
                    {
                        warnTip = false;

						NGUITools.AddChild(UIManager.SpecialEffect, warnSpecialEffect,0.0f);
                    }
                    GetPlayerTarget();
                    break;

                // After the last spawn, waits out the wave interval while enemies may still be
                // alive, then starts the next wave, or after the final wave waits for the scene to
                // empty.
                case NPCManager.EnemyState.WaitNextWave:
                    if (isAllowNextWave())
                    {
                        if (currentWaveNum >= GameLevel.current_sub_level_info.wave_num)
                        {
                            enemyState = NPCManager.EnemyState.WaitResult;
                        }
                        else
                        {
                            currentWaveNum += 1;
                            enemyState = NPCManager.EnemyState.NPCUnits;
                        }
                    }
                    GetPlayerTarget();
                    break;

                case NPCManager.EnemyState.WaitResult:
                    // The level counts as cleared only when every slot in SceneNpc is empty.
                    if (isSceneNpcAllKilled())
                    {
                        UIManager.level[currentWaveNum] = 1;

                        // GameOver runs 5 seconds later; switching to Win at once keeps later
                        // frames from scheduling it again.
                        Invoke("GameOver", 5);
                        enemyState = NPCManager.EnemyState.Win;

						// Raises the destroyNPCBullet flag; NPCUnits clears it again when the next
						// wave is built.
						destroyNPCBullet = true;

                    }
                    else
                    {
                        GetPlayerTarget();
                    }                
                    break;

                // Waits until no enemy remains in the slots from index 1 up, then either brings in
                // the boss or advances the wave.
                case NPCManager.EnemyState.WaitNPC:
                    if (GetNpcNum() == true)
                    {
                        // From wave 7 on, a cleared wave leads to the boss, with a warning sound
                        // and effect, instead of another wave.
                        if (currentWaveNum >= 7)
                        {
                            UIManager.PlayMusic(bossWain);
							NGUITools.AddChild(UIManager.SpecialEffect, bossSpecialEffect,0.0f);
                            enemyState = NPCManager.EnemyState.CBoss;
                        }
                        else
                        {
                            currentWaveNum += 1;
                            enemyState = NPCManager.EnemyState.NPCUnits;                            
                        }
                    }
                    GetPlayerTarget();
                    break;

                // Runs for a single frame: the boss gets 2 seconds of invincibility, which
                // OverBossInvi ends, and the state moves on at once so only one boss spawns.
                case NPCManager.EnemyState.CBoss:
                    UIManager.bossInvincible = true;
                    Invoke("OverBossInvi", 2);
                    CreateBoss();
                    enemyState = NPCManager.EnemyState.WaitBoss;
                    break;

                // Same clear check as WaitNPC, but it ends the level directly and makes the player
                // invincible.
                case NPCManager.EnemyState.WaitMinBoss:
                    if (GetNpcNum() == true)
                    {
                        PlayerManager.tankInvincible = true;
                        enemyState = NPCManager.EnemyState.AddWave;
                    }
                    GetPlayerTarget();
                    break;

                case NPCManager.EnemyState.WaitBoss:
                    // The boss counts as gone once its pooled object is inactive; the player's
                    // target is cleared at the same moment.
                    if (!BossObj.active)
                    {
                        PlayerManager.tankInvincible = true;
                        enemyState = NPCManager.EnemyState.AddWave;
                        PlayerManager.playerTarget = null;
                    }
                    break;

                // Ends the level: rates stars, unlocks the level entry one past the rated slot
                // when its stored star count is above zero, and shows the win screen 3 seconds
                // later.
                case NPCManager.EnemyState.AddWave:
                    GetStarNum();

                    if (UIManager.levelStarNum[currentWaveNum - 1] > 0 && currentWaveNum < 50)
                    {
                        UIManager.level[currentWaveNum] = 1;
                    }

                    Invoke("GameOver", 3);
                    enemyState = NPCManager.EnemyState.Win;

					destroyNPCBullet = true;
                   
                    break;
            }
        }
    }

    /// <summary>
    /// Invoked 2 seconds after the boss spawns, to end its spawn invincibility.
    /// </summary>
    void OverBossInvi()
    {
        UIManager.bossInvincible = false;
    }

    /// <summary>
    /// Shows the win screen, passing this object's local z minus 25.
    /// </summary>
    void GameOver()
    {
        UIManager.UIManagerScript.ShowGameWin(transform.localPosition.z-25.0f);
    }

    /// <summary>
    /// Turns the player's remaining HP into 0 to 3 stars for the slot at currentWaveNum - 1. The
    /// thresholds are strict: HP 91 gives 3, 90 and 71 give 2, 41 gives 1, and 40 gives 0.
    /// </summary>
    void GetStarNum()
    {
        if (PlayerManager.playerHP > 90)
        {
            UIManager.oneLevelStarNum[currentWaveNum - 1] = 3;
        }
        else if (PlayerManager.playerHP > 70)
        {
            UIManager.oneLevelStarNum[currentWaveNum - 1] = 2;
        }
        else if (PlayerManager.playerHP > 40)
        {
            UIManager.oneLevelStarNum[currentWaveNum - 1] = 1;
        }
        else
        {
            UIManager.oneLevelStarNum[currentWaveNum - 1] = 0;
        }

        // Modes 0 and 1 keep separate best-star tables, and the stored value only ever rises, so a
        // worse replay never lowers it; any other mode value updates neither table.
        if (UIManager.gameModeVal == 0)
        {
            if (UIManager.levelStarNum[currentWaveNum - 1] < UIManager.oneLevelStarNum[currentWaveNum - 1])
            {
                UIManager.levelStarNum[currentWaveNum - 1] = UIManager.oneLevelStarNum[currentWaveNum - 1];
            }
        }
        
        else if (UIManager.gameModeVal == 1)
        {
            if (UIManager.levelStarNum02[currentWaveNum - 1] < UIManager.oneLevelStarNum[currentWaveNum - 1])
            {
                UIManager.levelStarNum02[currentWaveNum - 1] = UIManager.oneLevelStarNum[currentWaveNum - 1];
            }
        }
    }

    /// <summary>
    /// 是否启用了下一波
    /// </summary>
    /// <returns></returns>
    public bool isAllowNextWave()
    {
        // Two-step timer: the first call with nextWaveTime 0 only arms it and returns false, and a
        // later call after the deadline returns true and re-arms it. Example: wave_interval 10, a
        // first call at Time.time 20 sets 30, and a call at 30.1 returns true and sets 40.1.
        if ((Time.time > nextWaveTime) && (nextWaveTime > 0))
        {
            nextWaveTime = Time.time + GameLevel.current_sub_level_info.wave_interval;
            return true;
        }
        else if (nextWaveTime == 0)
        {
            nextWaveTime = Time.time + GameLevel.current_sub_level_info.wave_interval;
        }
        return false;
    }

    private bool GetNpcNum()
    {
        // Returns false at the first occupied slot found from index 1 up to npcUpperLimit - 1, and
        // true if there is none.
        for (int i = 1; i < npcUpperLimit; i++)
        {
            if (SceneNpc[i] != null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检测场景敌人是否全部被杀掉
    /// </summary>
    /// <returns></returns>
    public bool isSceneNpcAllKilled()
    {
        // npcUpperLimit bounds the scan, so it must not exceed SceneNpc's length of 30.
        for (int i = 0; i < npcUpperLimit; i++)
        {
            if (SceneNpc[i] != null)
            {
                return false;
            }
        }
        return true;
    }

    //选择白色箭头攻击目标
    void GetPlayerTarget()
    {
        // A second finger takes priority: with two or more touches only touch 1 is tested,
        // otherwise touch 0, and in both cases only on the frame the touch begins.
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                ray = Camera.main.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(1).position);
                // Casts up to 100 units against layer 15 only (mask 1 << 15), and accepts the hit
                // only if it is tagged Enemy.
                if (Physics.Raycast(ray, out hit, 100, 1 << 15))
                {
                    if (hit.collider.gameObject.tag == "Enemy")
                    {
                        if (hitArrows == null)
                        {
                            // The arrow is created once and reused; later selections only reparent
                            // it.
                            hitArrows = Instantiate(hitArrowsPrefab) as Transform;
                        }
                        hitArrows.gameObject.SetActiveRecursively(true);
                        hitArrows.parent = hit.transform;
                        // Parenting to the target makes the arrow follow it, 9 units above the
                        // target's origin in local space.
                        hitArrows.localPosition = new Vector3(0, 9, 0);
                        UIManager.selectPlayerTarget = hit.transform;
                    }
                }
            }
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = Camera.main.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hit, 100, 1 << 15))
                {
                    if (hit.collider.gameObject.tag == "Enemy")
                    {
                        if (hitArrows == null)
                        {
                            hitArrows = Instantiate(hitArrowsPrefab) as Transform;
                        }
                        hitArrows.gameObject.SetActiveRecursively(true);
                        hitArrows.parent = hit.transform;
                        hitArrows.localPosition = new Vector3(0, 9, 0);
                        UIManager.selectPlayerTarget = hit.transform;
                    }
                }
            }
        }
        // A manual selection wins while its object stays active. Once it goes inactive, the
        // selection and arrow are dropped, and from the next call the nearest enemy is used.
        if (UIManager.selectPlayerTarget != null)
        {
            if (!UIManager.selectPlayerTarget.gameObject.active)
            {
                UIManager.selectPlayerTarget = null;
                hitArrows.parent = null;
                hitArrows.gameObject.SetActiveRecursively(false);
            }
            else
            {
                PlayerManager.playerTarget = UIManager.selectPlayerTarget;
            }
        }
        else
        {
            // With no manual selection, target the nearest on-screen enemy, or nothing.
            int idx = GetNearestNPCIdx();
            if (idx != -1)
            {
                PlayerManager.playerTarget = SceneNpc[idx].transform;
            }
            else
            {
                PlayerManager.playerTarget = null;
            }
        }
    }

    //获得距离玩家坦克最近敌人心索引
    public int GetNearestNPCIdx()
    {
        // Walks the slots keeping a current best, which moves to slot i when the best slot is
        // empty or when slot i's npcDis is more than 3 lower. Example: slot 0 at 10 and slot 2 at
        // 8 (only 2 lower) keep slot 0; slot 3 at 5 (5 lower) becomes the best. The best is
        // returned only if it is inScreen, else -1.
        int idx = 0;
        for (int i = 1; i < npcUpperLimit; i++)
        {
            if ((SceneNpc[i] != null) && (SceneNpc[idx] != null) && ((SceneNpc[idx].npcDis - SceneNpc[i].npcDis > 3f)))
            {
                idx = i;
            }
            if ((SceneNpc[i] != null) && (SceneNpc[idx] == null))
            {
                idx = i;
            }
        }
        if (SceneNpc[idx] != null)
        {
            if (SceneNpc[idx].inScreen)
            {
                return idx;
            }
        }
        return -1;
    }

    /// <summary>
    /// 保存敌人对象.
    /// </summary>
    /// <returns>存储位置.</returns>
    /// <param name="npc">敌人对象.</param>
    public static int AddSceneNpc(NPC npc)
    {
        // Takes the first empty slot and returns its index, which CreateNpc passes to InitData;
        // returns -1 when all npcUpperLimit slots are full.
        for (int i = 0; i < npcUpperLimit; i++)
        {
            if (SceneNpc[i] == null)
            {
                SceneNpc[i] = npc;
                return (i);
            }
        }
        return -1;
    }

    /// <summary>
    /// 从场景中移除敌人.
    /// </summary>
    /// <param name="index">移除索引.</param>
    public static void RemoveSceneNpc(int index)
    {
        // Frees the slot so AddSceneNpc can reuse it; index must lie within the array.
        if (SceneNpc[index] != null)
        {
            SceneNpc[index] = null;
        }
    }

    void AmbientLight()
    {
        // Each frame moves every colour channel by deltaTime * 0.5 of the remaining gap, so the
        // light eases toward the target; over the 3 second fade about 22% of the gap remains
        // (roughly e^-1.5).
        RenderSettings.ambientLight = new Color(Mathf.Lerp(RenderSettings.ambientLight.r, ambientValue.r, Time.deltaTime * 0.5f), Mathf.Lerp(RenderSettings.ambientLight.g, ambientValue.g, Time.deltaTime * 0.5f), Mathf.Lerp(RenderSettings.ambientLight.b, ambientValue.b, Time.deltaTime * 0.5f));
        ambientTime -= Time.deltaTime;
        // When the countdown runs out, the fade stops and the timer is rearmed for the next
        // request from CreateNpc.
        if (ambientTime < 0)
        {
            ambientTime = 3;
            changeAmbient = false;
        }
    }




    /// <summary>
    /// Maps enemy ids to pool indices in ObjectBuffer.buffer: ids 1 to 5 map to 0 to 4, and ids 101
    /// to 107 map to 36 to 42 (e.g. 101 - 100 + 35 = 36); any other id gives -1. CreateBoss uses
    /// pool 5 directly.
    /// </summary>
    public int NpcIdToObjectBufferId(int npc_id)
    {
        switch (npc_id)
        {
            case 1:
                return 0;
            case 2:
                return 1;
            case 3:
                return 2;
            case 4:
                return 3;
            case 5:
                return 4;
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
            case 107:
                return npc_id - 100 + 35;

            default:
                return -1;
        }
    }

    private void CreateNpc()
    {
        // Spawns at most once per creatTime seconds, and only while fewer than npcUpperLimit
        // enemies are counted in the scene.
        if (Time.time > nextCreate && currentSceneNpcSum < npcUpperLimit)
        {
            nextCreate = Time.time + creatTime;
            int i = UnityEngine.Random.Range(0, createPos.Length);

            // List entries are used in order, so the shuffled list fixes the spawn sequence.
            NpcInfo npc_info = npc_info_list[currentWaveCreatedNpcSum];

            GameObject monsterClone = ObjectBuffer.InstantiateObject(NpcIdToObjectBufferId(npc_info.npc_id), createPos[i].position, createPos[i].rotation);

            NPC mNpc = monsterClone.GetComponent<NPC>();
            // The slot index is passed to InitData together with the entry's id, blood, damage and
            // boss values.
            int npcIndex = AddSceneNpc(mNpc);
            SceneNpc[npcIndex].InitData(npcIndex, npc_info.npc_id, npc_info.blood, npc_info.damage, npc_info.boss);
            currentSceneNpcSum++;
            currentWaveCreatedNpcSum++;

            // The share of the wave spawned so far picks the ambient colour, checked from the
            // highest band down. Example: with waveNpcNum 10, the 3rd spawn gives 0.3, which falls
            // in the > 0.2 band and targets (1, 0.8, 0.6); the 9th gives 0.9 and selects (0.3,
            // 0.3, 1).
            if ((float)currentWaveCreatedNpcSum / (float)waveNpcNum > 0.8f)
            {
                changeAmbient = true;
                ambientValue = new Color(0.3f, 0.3f, 1f);
            }
            else if ((float)currentWaveCreatedNpcSum / (float)waveNpcNum > 0.6f)
            {
                changeAmbient = true;
                ambientValue = new Color(0.6f, 0.4f, 0.0f);
            }
            else if ((float)currentWaveCreatedNpcSum / (float)waveNpcNum > 0.4f)
            {
                changeAmbient = true;
                ambientValue = new Color(1.0f, 1.0f, 1.0f);
            }
            else if ((float)currentWaveCreatedNpcSum / (float)waveNpcNum > 0.2f)
            {
                changeAmbient = true;
                ambientValue = new Color(1.0f, 0.8f, 0.6f);
            }
            else if ((float)currentWaveCreatedNpcSum / (float)waveNpcNum > 0.0f)
            {
                changeAmbient = true;
                ambientValue = new Color(0.9f, 0.4f, 0f);
            }

            // Spawning for the wave stops once the created count reaches the wave size; the wave
            // interval is then waited out in WaitNextWave.
            if (currentWaveCreatedNpcSum >= waveNpcNum)
            {
                enemyState = NPCManager.EnemyState.WaitNextWave;
            }
        }
    }

    /// <summary>
    /// Spawns the boss from pool 5 at a random spawn point and makes it the player's target at
    /// once.
    /// </summary>
    private void CreateBoss()
    {
        int i = UnityEngine.Random.Range(0, createPos.Length);
        BossObj = ObjectBuffer.InstantiateObject(5, createPos[i].position, createPos[i].rotation);
        PlayerManager.playerTarget = BossObj.transform;
    }
}
