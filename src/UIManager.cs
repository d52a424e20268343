using UnityEngine;

/// <summary>
/// The UI root: holds the run state and the level tables that the other scripts share, and opens
/// the win panel.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Shop comes first so that a state that was never set is not run.
    /// </summary>
    public enum GameState
    {
        Shop,
        run,
    }

    public static GameState gameState;
    public static int shieldProp;
    public static bool useSkill;
    public static bool bossInvincible;
    public static bool currentLevelInvincible;
    public static bool isShowWaveTip;
    public static GameObject SpecialEffect;
    /// <summary>
    /// 1 marks an unlocked level; entry n is level n+1.
    /// </summary>
    public static int[] level = new int[50];
    public static int[] levelStarNum = new int[50];
    public static int[] levelStarNum02 = new int[50];
    public static int[] oneLevelStarNum = new int[50];
    public static int gameModeVal;
    public static Transform selectPlayerTarget;
    public static UIManager UIManagerScript;

    public GameObject specialEffect;
    public GameObject backGround;
    public GameObject gameWinPanel;

    void Awake()
    {
        UIManagerScript = this;
        SpecialEffect = specialEffect;
    }

    public static void PlayMusic(AudioClip clip)
    {
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
    }

    public void ShowGameWin(float z)
    {
        NGUITools.AddChild(gameObject, gameWinPanel, z);
    }

    public void CloseBackGround()
    {
        backGround.SetActive(false);
        Time.timeScale = 1;
    }
}
