/*
 * Popup that shows a bundle's contents and starts payment for it. Opening it during play pauses
 * the game by switching to the Shop state and setting timeScale to 0. Init must then be called
 * with a PackType to fill the title and up to five item slots. NGUI button messages route to
 * Close, which destroys the popup, or to Pay, which calls the payment SDK manager with the product
 * index for the pack.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackShop : MonoBehaviour {

    /// <summary>
    /// Bundle kinds; each has its own layout in Init and its own product index in Pay.
    /// </summary>
    public enum PackType
    {
        beginner,
        warlord,
        super,
        level1,
        level2,
        level3
    }

    //礼包内容
    public Transform[] item;

	//标题
	public UILabel title;
	/// <summary>
	/// Icon sprites for the item slots, matched by index with item and itemLabel; the super pack
	/// uses indices 0 to 4, so each of these arrays needs at least five entries.
	/// </summary>
	public UISprite[] icon;

    //礼包按钮
    public UIButton getBtn;

    //礼包内容
    public UILabel[] itemLabel;

    /// <summary>
    /// Game state saved by Start when it pauses play; Close checks it to decide whether to return
    /// to the run state.
    /// </summary>
    private UIManager.GameState preGameState;

    /// <summary>
    /// Chosen pack type, set by Init and read by Pay.
    /// </summary>
    PackType packtype;

    private static Dictionary<string, int> awardDict;

	/// <summary>
	/// Pauses only when opened during play; when opened from a menu, preGameState keeps its default
	/// value and nothing is paused.
	/// </summary>
	void Start () {
        if (UIManager.gameState == UIManager.GameState.run)
        {
            preGameState = UIManager.gameState;
            UIManager.gameState = UIManager.GameState.Shop;
            Time.timeScale = 0;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Shows the slots the pack uses, sets each one's sprite, size and text, and hides the rest.
    /// Item icons are scaled to 60×60 and gold icons to 79×73, and when a pack has gold it sits in
    /// slot 0.
    /// </summary>
    public void Init(PackType pt)
    {
        packtype = pt;

        switch (pt)
        {
            // Four item icons in slots 0 to 3; slot 4 is hidden.
            case PackType.beginner:
                title.text = "Beginner's Pack";

                item[0].gameObject.SetActive(true);
                icon[0].spriteName = "firepower";
                icon[0].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[0].text = "Power x4";

                item[1].gameObject.SetActive(true);
                icon[1].spriteName = "fixbox";
                icon[1].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[1].text = "Medicine Chest x4";

                item[2].gameObject.SetActive(true);
                icon[2].spriteName = "shield";
                icon[2].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[2].text = "Shield x4";

                item[3].gameObject.SetActive(true);
                icon[3].spriteName = "speed";
                icon[3].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[3].text = "Speed Up x4";

                item[4].gameObject.SetActive(false);
                break;

            // Gold in slot 0 and two items in slots 1 and 2; slots 3 and 4 are hidden.
            case PackType.warlord:
                title.text = "Warlord's Pack";

                item[1].gameObject.SetActive(true);
                icon[1].spriteName = "firepower";
                icon[1].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[1].text = "Power x2";

                item[2].gameObject.SetActive(true);
                icon[2].spriteName = "fixbox";
                icon[2].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[2].text = "Medicine Chest x2";

                item[0].gameObject.SetActive(true);
                icon[0].spriteName = "gold";
                icon[0].transform.localScale = new Vector3(79f, 73f, 1);
                itemLabel[0].text = "Gold x100000";

                item[3].gameObject.SetActive(false);
                item[4].gameObject.SetActive(false);
                break;

            // Fills all five slots, so none is hidden.
            case PackType.super:
                title.text = "Super's Pack";

                item[1].gameObject.SetActive(true);
                icon[1].spriteName = "firepower";
                icon[1].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[1].text = "Power x4";

                item[2].gameObject.SetActive(true);
                icon[2].spriteName = "fixbox";
                icon[2].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[2].text = "Medicine Chest x4";

                item[3].gameObject.SetActive(true);
                icon[3].spriteName = "shield";
                icon[3].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[3].text = "Shield x4";

                item[4].gameObject.SetActive(true);
                icon[4].spriteName = "speed";
                icon[4].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[4].text = "Speed Up x4";

                item[0].gameObject.SetActive(true);
                icon[0].spriteName = "gold";
                icon[0].transform.localScale = new Vector3(79f, 73f, 1);
                itemLabel[0].text = "Gold x500000";
                break;
            // Same layout as the warlord pack, with one of each item and less gold.
            case PackType.level1:
                title.text = "Level Pack";

                item[1].gameObject.SetActive(true);
                icon[1].spriteName = "firepower";
                icon[1].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[1].text = "Power x1";

                item[2].gameObject.SetActive(true);
                icon[2].spriteName = "fixbox";
                icon[2].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[2].text = "Medicine Chest x1";

                item[0].gameObject.SetActive(true);
                icon[0].spriteName = "gold";
                icon[0].transform.localScale = new Vector3(79, 73, 1);
                itemLabel[0].text = "Gold x50000";

                item[3].gameObject.SetActive(false);
                item[4].gameObject.SetActive(false);
                break;

            // Gold plus shield and speed in slots 0 to 2; slots 3 and 4 are hidden.
            case PackType.level2:
                title.text = "Level Pack";

                item[0].gameObject.SetActive(true);
                icon[0].spriteName = "gold";
                icon[0].transform.localScale = new Vector3(79f, 73f, 1);
                itemLabel[0].text = "Gold x50000";

                item[3].gameObject.SetActive(false);

                item[1].gameObject.SetActive(true);
                icon[1].spriteName = "shield";
                icon[1].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[1].text = "Shield x1";

                item[2].gameObject.SetActive(true);
                icon[2].spriteName = "speed";
                icon[2].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[2].text = "Speed Up x1";

                item[4].gameObject.SetActive(false);
                break;

            // One of each of the four items in slots 0 to 3, with no gold; slot 4 is hidden.
            case PackType.level3:
                title.text = "Level Pack";

                item[0].gameObject.SetActive(true);
                icon[0].spriteName = "firepower";
                icon[0].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[0].text = "Power x1";

                item[1].gameObject.SetActive(true);
                icon[1].spriteName = "fixbox";
                icon[1].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[1].text = "Medicine Chest x1";

                item[2].gameObject.SetActive(true);
                icon[2].spriteName = "shield";
                icon[2].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[2].text = "Shield x1";

                item[3].gameObject.SetActive(true);
                icon[3].spriteName = "speed";
                icon[3].transform.localScale = new Vector3(60f, 60f, 1);
                itemLabel[3].text = "Speed Up x1";

                item[4].gameObject.SetActive(false);
                break;

            // A value outside the enum leaves the slots as they were.
            default:
                
                break;
        }
    }

    /// <summary>
    /// Receives the clicked button and dispatches on its GameObject name, so the buttons must be
    /// named exactly Close or ReciveBtn; any other name is ignored.
    /// </summary>
    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Close":
                Close();
                break;
            case "ReciveBtn":
                Pay();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After an in-play open, restores the run state and closes the background overlay before
    /// destroying the popup; otherwise it only destroys the popup.
    /// </summary>
    void Close()
    {
        Debug.Log("GoldShop close");
        if (preGameState == UIManager.GameState.run)
        {
            Debug.Log("preGameState == UIManager.GameState.run");
            UIManager.gameState = UIManager.GameState.run;

            UIManager.UIManagerScript.CloseBackGround();

            NGUITools.Destroy(this.gameObject);
        }
        else
        {
            Debug.Log("preGameState != UIManager.GameState.run");
            NGUITools.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Maps the pack type to the matching product index of the payment SDK manager. Every PackType
    /// value has a case, so the default runs only for values cast from outside the enum, and it
    /// then requests the super pack.
    /// </summary>
    void Pay()
    {
        switch (packtype)
        {
            case PackType.beginner:
                HuaWeiSDKManager.Getinstance().HuaWeiPay((int)HuaWeiSDKManager.GetOnePropIndex.beginnerPack);
                break;

            case PackType.warlord:
                HuaWeiSDKManager.Getinstance().HuaWeiPay((int)HuaWeiSDKManager.GetOnePropIndex.warlordPack);
                break;

            case PackType.super:
                HuaWeiSDKManager.Getinstance().HuaWeiPay((int)HuaWeiSDKManager.GetOnePropIndex.superPack);
                break;

            case PackType.level1:
                HuaWeiSDKManager.Getinstance().HuaWeiPay((int)HuaWeiSDKManager.GetOnePropIndex.PackLevel1);
                break;

            case PackType.level2:
                HuaWeiSDKManager.Getinstance().HuaWeiPay((int)HuaWeiSDKManager.GetOnePropIndex.PackLevel2);
                break;

            case PackType.level3:
                HuaWeiSDKManager.Getinstance().HuaWeiPay((int)HuaWeiSDKManager.GetOnePropIndex.PackLevel3);
                break;

            default:
                HuaWeiSDKManager.Getinstance().HuaWeiPay((int)HuaWeiSDKManager.GetOnePropIndex.superPack);
                break;
        }
    }
}
