using System.Collections.Generic;
using UnityEngine;
using System;
#if UNITY_ANDROID
using UnityEngine;
#endif

public class HuaWeiSDKManager : MonoBehaviour
{
    public enum GetOnePropIndex
    {
        beginnerPack,
        warlordPack,
        superPack,
        PackLevel1,
        PackLevel2,
        PackLevel3,
    }

    private int pindex=0;
	private static HuaWeiSDKManager instance;
	public static bool isInit=false;
	public static HuaWeiSDKManager Getinstance()
	{
		if (null == instance)
		{
			instance = new HuaWeiSDKManager();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
	}
	public  List<string> priceList=new List<string>();
    public  List<int> priceIndex = new List<int>();
    public List<string> orderID=new List<string>();

    public static int winTimes;
    
    public int isbeginner;
    
    void Start ()
    {
		DontDestroyOnLoad (this);
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        InitSDK();
        GetOrderIDList();
        isbeginner = PlayerPrefs.GetInt("Tank:IsBeginner", 0);
    }

    private AndroidJavaObject jo;
    private AndroidJavaClass jc;
    private void InitSDK()
    {
        jo.Call("AppInit");
    }
    void InitCallBack(string s)
    {
        if (s=="0")
        {
            CheckPay();
            isInit = true;
        }

    }
    void SDKDestroy()
    {
        jo.Call("UnityDestroy");
    }
    void ProdurtList(string str)
    {
        string[] strlist = str.Split(';');
        if (!string.IsNullOrEmpty(strlist[0]))
        {
            pindex++;
            int index = int.Parse(strlist[0]);
            priceList.Add(strlist[1]);
            priceIndex.Add(index);
            Debug.Log("priceIndex+++" + priceIndex.Count +"");
        }
    }
    public int GetIndex(int index)
    {
        for (int i = 0; i < priceIndex.Count; i++)
        {
            if (index == priceIndex[i]-1)
            {
                return i;
            }
        }
        return 0;
    }
    
    private static Dictionary<string, int> at;

    public void HuaWeiPay(int index)
    {
        jo.Call("Pay", index);
        
    }
	public void CheckPay()
	{
        foreach (string tradeNo in orderID)
        {
            jo.Call("CheckOrder", tradeNo);
        }
	}
    void ReceiveOrderID(string tradeNo)
    {
        orderID.Add(tradeNo);
        SaveOrderIDList();
    }
    void PaySucess(string tradeNo)
    {
        RemoveOrderID(tradeNo);
    }
    void PayFailed(string tradeNo)
    {
        RemoveOrderID(tradeNo);
    }
    void GetOrderIDList()
    {
        string str = PlayerPrefs.GetString("Tank:HuaWeiSDKOrderList", string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] strlist = str.Split('&');
        for (int i = 0; i < strlist.Length; i++)
        {
            strlist[i].Trim();
            if (!string.IsNullOrEmpty(strlist[i]))
            {
                orderID.Add(strlist[i]);
            }
        }
    }
    void SaveOrderIDList()
    {
        string str = string.Empty;
        foreach (string item in orderID)
        {
            item.Trim();
            if (!string.IsNullOrEmpty(item))
            {
                if (string.IsNullOrEmpty(str))
                {
                    str += item;
                }
                else
                {
                    str +=  "&" + item;
                }
                
            }
        }
        PlayerPrefs.SetString("Tank:HuaWeiSDKOrderList", str);
    }
    void RemoveOrderID(string tradeNo)
    {
        for (int i = 0; i < orderID.Count; i++)
        {
            if (tradeNo.Equals(orderID[i]))
            {
                orderID.RemoveAt(i);
            }
        }
        SaveOrderIDList();
    }

    public void GameEixt()
    {
        jo.Call("GameRusameOrEixt");
    }
    public void ShowToast(string str)
    {
        jo.Call("ShowToast", str);
    }

    void SettleAccounts(string str)
    {
        switch (str)
        {
            case "20000 Gold":
                UserData.Instance.AddGold(20000);
                break;
            case "60000 Gold":
                UserData.Instance.AddGold(60000);
                break;
            case "150000 Gold":
                UserData.Instance.AddGold(150000);
                break;
            case "500000 Gold":
                UserData.Instance.AddGold(500000);
                break;
            case "800000 Gold":
                UserData.Instance.AddGold(800000);
                break;
            case "2000000 Gold":
                UserData.Instance.AddGold(2000000);
                break;
            case "Beginner's Pack":
                MoneyProp moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[1];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[2];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[3];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[4];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                isbeginner = 1;
                PlayerPrefs.SetInt("Tank:IsBeginner", isbeginner);
                break;
            case "Warlord's Pack":

                UserData.Instance.AddGold(100000);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[1];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 2, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[2];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 2, moneyProp.ratio);
                break;
            case "Super Pack":
                UserData.Instance.AddGold(500000);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[1];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[2];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[3];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[4];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 4, moneyProp.ratio);
                break;
            case "Level Pack 1":
                UserData.Instance.AddGold(50000);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[1];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[2];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                break;
            case "Level Pack 2":
                UserData.Instance.AddGold(50000);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[3];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[4];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                break;
            case "Level Pack 3":
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[1];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[2];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[3];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                moneyProp = (MoneyProp) MoneyPropConfig.Instance.money_prop_list[4];
                UserData.Instance.AddUserProp(moneyProp.prop_id, 1, moneyProp.ratio);
                break;
        }
        GameData.Instance.WriteUserData();
    }
    public void PlayAD()
    {
        Debug.Log("PlayAD");
        jo.Call("PlayAD");
    }
}
