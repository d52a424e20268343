using UnityEngine;

/// <summary>
/// The player's tank as the other scripts see it.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public enum PlayerState
    {
        Resurrection,
    }

    public static PlayerState playerState;
    public static Transform playerTarget;
    public static bool tankInvincible;
    public static float playerHP = 100;
}
