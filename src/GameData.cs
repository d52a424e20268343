using UnityEngine;
using System.Collections.Generic;

public class GameData
{
    public static GameData Instance = new GameData();

    /// <summary>
    /// Saves the gold, the props and the level unlocks under "Tank:" keys.
    /// </summary>
    public void WriteUserData()
    {
        PlayerPrefs.SetInt("Tank:Gold", UserData.Instance.gold);
        foreach (KeyValuePair<int, int> prop in UserData.Instance.props)
        {
            PlayerPrefs.SetInt("Tank:Prop" + prop.Key, prop.Value);
        }
        for (int i = 0; i < UIManager.level.Length; i++)
        {
            PlayerPrefs.SetInt("Tank:Level" + i, UIManager.level[i]);
        }
        PlayerPrefs.Save();
    }
}
