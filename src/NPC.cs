using UnityEngine;

/// <summary>
/// One enemy unit. NPCManager hands it its slot and stats through InitData; a hit that empties its
/// blood frees the slot and returns it to the pool.
/// </summary>
public class NPC : MonoBehaviour
{
    public int index;
    public int npc_id;
    public float blood;
    public float damage;
    public bool boss;

    /// <summary>
    /// Distance to the player's view, the main camera.
    /// </summary>
    public float npcDis;
    public bool inScreen;

    public void InitData(int index, int npc_id, float blood, float damage, bool boss)
    {
        this.index = index;
        this.npc_id = npc_id;
        this.blood = blood;
        this.damage = damage;
        this.boss = boss;
    }

    void Update()
    {
        Camera view = Camera.main;
        Vector3 viewPos = view.WorldToViewportPoint(transform.position);
        inScreen = viewPos.z > 0 && viewPos.x > 0 && viewPos.x < 1 && viewPos.y > 0 && viewPos.y < 1;
        npcDis = Vector3.Distance(transform.position, view.transform.position);
    }

    public void Hit(float hurt)
    {
        blood -= hurt;
        if (blood <= 0)
        {
            NPCManager.RemoveSceneNpc(index);
            NPCManager.currentSceneNpcSum--;
            ObjectBuffer.DestroyBufferObject(gameObject);
        }
    }
}
