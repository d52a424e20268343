using UnityEngine;

/// <summary>
/// A store popup. While open it is MMPurchase.obj, which closes it once its purchase is paid.
/// </summary>
public class Shop : MonoBehaviour
{
    void OnEnable()
    {
        MMPurchase.obj = gameObject;
    }

    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }
}
