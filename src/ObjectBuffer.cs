/*
 * Object pooling: each Buffer pre-creates inactive copies of a prefab, hands out inactive ones in
 * a ring order, and creates an extra copy when all of them are in use. ObjectBuffer holds the
 * pools, fills them in Awake and offers static calls to fetch and return objects, so it must have
 * awoken before InstantiateObject runs.
 */
using UnityEngine;

[System.Serializable]
public class Buffer
{
    public GameObject prefab;
    public int bufferSize;
    GameObject[] objects;
    int index;
    GameObject obj;

    public void Init()
    {
        objects = new GameObject[bufferSize];
        for (int i = 0; i < bufferSize; i++)
        {
            objects[i] = Object.Instantiate(prefab) as GameObject;
            objects[i].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Scans at most bufferSize slots from the ring cursor. Example: size 3, cursor 1, slot 1
    /// active and slot 2 inactive returns slot 2 and leaves the cursor at 0. If every slot is
    /// active, it returns a new copy named CanDestroy.
    /// </summary>
    public GameObject GetGameObject()
    {
        for (int i = 0; i < bufferSize; i++)
        {
            obj = objects[index];
            if (!obj.active)
            {
                break;
            }
            index = (index + 1) % bufferSize;
        }

        if (obj.active)
        {
            obj = Object.Instantiate(prefab) as GameObject;
            obj.SetActiveRecursively(false);
            obj.name = "CanDestroy";
            return obj;
        }

        index = (index + 1) % bufferSize;
        return obj;
    }
}

public class ObjectBuffer : MonoBehaviour
{
    static ObjectBuffer objectBuffer;
    public Buffer[] buffer;

    void Awake()
    {
        objectBuffer = this;
        for (int i = 0; i < buffer.Length; i++)
        {
            buffer[i].Init();
        }
    }

    public static GameObject InstantiateObject(int objectIndex, Vector3 pos, Quaternion mRotation)
    {
        GameObject obj = objectBuffer.buffer[objectIndex].GetGameObject();
        obj.transform.position = pos;
        obj.transform.rotation = mRotation;
        obj.SetActiveRecursively(true);
        return obj;
    }

    /// <summary>
    /// Copies named CanDestroy are destroyed; pooled objects are only deactivated, so GetGameObject
    /// can hand them out again.
    /// </summary>
    public static void DestroyBufferObject(GameObject obj)
    {
        if (obj.name == "CanDestroy")
        {
            Destroy(obj);
        }
        else
        {
            obj.SetActiveRecursively(false);
        }
    }
}
