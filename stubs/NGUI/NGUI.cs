// Stand-in for the NGUI toolkit: labels, sprites and buttons hold their values; nothing is
// drawn. A button's click reaches its target by SendMessage("ButtonMessage", clicked object).
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIButton : MonoBehaviour
{
}

public static class NGUITools
{
    /// <summary>
    /// A clone of prefab under parent, at depth z.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab, float z)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    public static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }
}
