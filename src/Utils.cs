using UnityEngine;
using System.Collections.Generic;

public class Utils
{
    /// <summary>
    /// Puts the list in a random order, in place.
    /// </summary>
    public static void Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }
}
