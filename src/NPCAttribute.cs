/*
 * Static float tables paired by numeric suffix, a Blood array with a Damage array, seven values in
 * each; the Boss pair holds two values each, and Blood05 has no Damage partner. All arrays are
 * public, static and writable, so any caller sees changes made at runtime.
 */
using UnityEngine;

public class NPCAttribute
{
    public static float[] NpcBlood01 = { 8f, 21f, 35f, 83f, 125f, 179f, 210f };
    public static float[] NpcDamage01 = { 12f, 16f, 22f, 28f, 36f, 41f, 45f };

    public static float[] NpcBlood02 = { 8f, 21f, 35f, 83f, 125f, 179f, 210f };
    public static float[] NpcDamage02 = { 11f, 15f, 21f, 27f, 35f, 40f, 44f };

    public static float[] NpcBlood03 = { 8f, 21f, 35f, 83f, 125f, 179f, 210f };
    public static float[] NpcDamage03 = { 11f, 14f, 20f, 26f, 34f, 39f, 43f };

    public static float[] NpcBlood04 = { 16f, 42f, 69f, 165f, 249f, 357f, 420f };
    public static float[] NpcDamage04 = { 12f, 16f, 22f, 28f, 36f, 41f, 45f };

    public static float[] NpcBlood05 = { 4f, 11f, 17f, 41f, 62f, 89f, 105f };

    public static float[] BossBlood01 = { 0f, 100000 };
    public static float[] BossDamage01 = { 0f, 80f };
}
