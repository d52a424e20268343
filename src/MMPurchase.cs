/*
 * Builds a table from gold-item id to paycode at startup, and turns billing result messages into
 * rewards. onMMBillingFinish splits a message into key:value pairs, checks the result code and
 * order fields, finds the item by its Paycode, then grants unlocks, props, revive state and gold.
 * It saves user data and closes any shop component on the static obj. paycode_list is filled in
 * Awake and is read by the two lookup methods.
 */
using UnityEngine;
using System.Collections;
public class MMPurchase : MonoBehaviour {

	public static Hashtable paycode_list;

	public static GameObject obj;

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		// Each item id maps to its paycode, and a repeated id keeps the last paycode.
		paycode_list = new Hashtable();
		foreach (MoneyGold moneyGold in MoneyGoldConfig.Instance.money_gold_list)
		{
			paycode_list[moneyGold.id] = moneyGold.paycode;
		}
        if (GameObject.Find("HuaWeiSDKManager")==null)
        {
            GameObject play= Instantiate(huawei) as GameObject;
            play.name = "HuaWeiSDKManager";
        }
    }

	// Use this for initialization
	void Start () {
	}
	public GameObject huawei;
	// Update is called once per frame
	void Update () {
		
	}
	public void onMMBillingFinish(string message)
	{
		Debug.Log("onMMBillingFinish message:" + message);
		string[] parameters=message.Split(new char[]{'|'});

		Hashtable result_list=new Hashtable();
		foreach (string ps in parameters)
		{
			string[] ps_sigle=ps.Split(new char[]{':'});
			// For example, "code:102|OrderId:a|TradeID:b|OrderType:c|Paycode:p" gives five
			// entries; a pair with no ':' or a repeated key throws.
			result_list.Add(ps_sigle[0],ps_sigle[1]);
		}
		// A match needs code 102 or 104 with OrderId, TradeID and OrderType all present, or code
		// 104 with OrderId alone.
		if((result_list["code"].ToString() == "102" || result_list["code"].ToString()=="104" )&&(result_list["OrderId"]!=null&&result_list["TradeID"]!=null&&result_list["OrderType"]!=null) || result_list["code"].ToString()=="104"&&result_list["OrderId"]!=null)
		{
			string productId=result_list["Paycode"].ToString();

			MoneyGold moneyGold=MoneyGoldConfig.Instance.getMoneyGoldByProductId(productId);
			int money_gold_id=moneyGold!=null?moneyGold.id:0;


			if(moneyGold!=null)
			{
				if(money_gold_id==1)
				{
					UserData.Instance.UnLockLevel(2,1);
				}
				
				// Ids 11 to 15 double as prop ids, and each adds 4 of that prop.
				if(money_gold_id>=11&&money_gold_id<=15)
				{
					int prop_id=money_gold_id;
					MoneyProp property=MoneyPropConfig.Instance.getMoneyPropByPropId(prop_id);
					UserData.Instance.AddUserProp(prop_id,4,property.ratio);
				}
				// Id 10 gives a shield, revives the player and resumes play at normal speed.
				if(money_gold_id==10)
				{
					UIManager.shieldProp=1;
					PlayerManager.playerState=PlayerManager.PlayerState.Resurrection;
					UIManager.gameState= UIManager.GameState.run;
					UIManager.useSkill=true;
					Time.timeScale=1f;
				}
						// Gold is added for every matched item, including those handled above.
						UserData.Instance.AddGold(moneyGold.gold);
			}
			GameData.Instance.WriteUserData();

			// obj must already be set by a caller, and it may hold any of these shop components.
			MoneyGoldShop moneyGoldShop=obj.GetComponent<MoneyGoldShop>();
			if(moneyGoldShop!=null)
			{
				moneyGoldShop.Close();
			}

			LevelShop levelShop=obj.GetComponent<LevelShop>();
			if(levelShop!=null)
			{
				levelShop.Close();
			}

			HintShop hintShop=obj.GetComponent<HintShop>();
			if(hintShop!=null)
			{
				hintShop.Close();
			}
			ReviveShop reviveShop=obj.GetComponent<ReviveShop>();
			if(reviveShop!=null)
			{
				reviveShop.Close();
			}

		}else 
		{
			Debug.Log("code is not 102 or 104");
		}
	}

	/// <summary>
	/// Scans the table and returns the first key whose paycode matches, or null if none does.
	/// </summary>
	public static object getMoneyCodeByPayCode(string paycode)
	{
		foreach(DictionaryEntry de in paycode_list)
		{
			if(paycode.Equals(de.Value.ToString()))
			{
				return de.Key;
			}
		}
		return null;
	}
	public static object getMoneyGoldIdByPayCode(string paycode)
	{
		foreach(DictionaryEntry de in paycode_list)
		{
			if(paycode.Equals(de.Value.ToString()))
			{
				return de.Key;
			}
		}
		return null;
	}
}
