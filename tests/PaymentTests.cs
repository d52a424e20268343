/*
 * Exercises HuaWeiSDKManager and MMPurchase by sending them, through SendMessage, the string
 * callbacks a payment service would send. The tests then check the printed lines tagged
 * [activity], PlayerPrefs keys under the Tank: prefix and the game's statics.
 */
using UnityEngine;
using Xunit;

public class PaymentTests
{
    /// <summary>
    /// This PlayerPrefs key holds the ids of orders that are not yet settled.
    /// </summary>
    const string orderKey = "Tank:HuaWeiSDKOrderList";

    static HuaWeiSDKManager Sdk()
    {
        return new GameObject("HuaWeiSDKManager").AddComponent<HuaWeiSDKManager>();
    }

    [Fact]
    public void HuaWeiInitChecksSavedOrdersAndPaysUnpaid()
    {
        TestScene.Reset();
        PlayerPrefs.SetString(orderKey, "T-old");
        // isInit is static, so it is cleared to make the new manager run its start-up path.
        HuaWeiSDKManager.isInit = false;
        HuaWeiSDKManager sdk = Sdk();
        string output = TestScene.Output(() => Host.Run(0.06f));
        Assert.Contains("[activity] AppInit", output);
        Assert.Contains("[activity] CheckOrder T-old", output);
        Assert.True(HuaWeiSDKManager.isInit);
        // Once init has checked the saved order, both the in-memory order list and the saved key
        // are empty.
        Assert.Empty(sdk.orderID);
        Assert.Equal("", PlayerPrefs.GetString(orderKey));

        sdk.gameObject.SendMessage("ProdurtList", "2;6.00");
        sdk.gameObject.SendMessage("ProdurtList", "1;3.00");
        // Prices are kept in arrival order, whatever their leading number, and GetIndex(0) is then
        // expected to be 1.
        Assert.Equal(new[] { "6.00", "3.00" }, sdk.priceList);
        Assert.Equal(1, sdk.GetIndex(0));

        output = TestScene.Output(() =>
        {
            sdk.HuaWeiPay(2);
            sdk.GameEixt();
            sdk.ShowToast("hi");
            sdk.PlayAD();
            Host.Step(0.02f);
        });
        Assert.Contains("[activity] Pay 2", output);
        Assert.Contains("[activity] GameRusameOrEixt", output);
        Assert.Contains("[activity] ShowToast hi", output);
        Assert.Contains("[activity] PlayAD", output);
        // Asking to pay only prints the request, so no order is recorded and no gold is granted
        // until callbacks arrive.
        Assert.Empty(sdk.orderID);
        Assert.Equal(0, UserData.Instance.gold);

        // A received order id is saved at once, and PaySucess for that id removes it again.
        sdk.gameObject.SendMessage("ReceiveOrderID", "T9");
        Assert.Equal("T9", PlayerPrefs.GetString(orderKey));
        sdk.gameObject.SendMessage("PaySucess", "T9");
        Assert.Equal("", PlayerPrefs.GetString(orderKey));
    }

    [Fact]
    public void SettleAccountsGrantsAndSaves()
    {
        TestScene.Reset();
        HuaWeiSDKManager sdk = Sdk();
        // Packs are settled by display name: the beginner pack gives 4 of each prop from 12 to 15
        // and sets IsBeginner, and the gold pack gives 20000 gold.
        sdk.gameObject.SendMessage("SettleAccounts", "Beginner's Pack");
        sdk.gameObject.SendMessage("SettleAccounts", "20000 Gold");
        for (int prop = 12; prop <= 15; prop++)
        {
            Assert.Equal(4, PlayerPrefs.GetInt("Tank:Prop" + prop));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Tank:IsBeginner"));
        Assert.Equal(20000, PlayerPrefs.GetInt("Tank:Gold"));
    }

    static void Bill(GameObject purchase, string code, string paycode)
    {
        // A Shop is opened first, so each bill shows whether a granted purchase closes it.
        new GameObject("Shop").AddComponent<LevelShop>();
        purchase.SendMessage("onMMBillingFinish", "code:" + code + "|OrderId:1|TradeID:2|OrderType:0|Paycode:" + paycode);
    }

    [Fact]
    public void MMBillingGrantsPaidCodesOnly()
    {
        TestScene.Level();
        GameObject purchase = GameObject.Find("MMPurchase");
        // Code 101 grants nothing and leaves the shop open, while 102 and 104 grant what the
        // paycode names.
        Bill(purchase, "101", "012");
        Assert.NotNull(GameObject.Find("Shop"));
        Assert.Empty(UserData.Instance.props);
        MMPurchase.obj.SendMessage("Close");

        Bill(purchase, "102", "012");
        Assert.Null(GameObject.Find("Shop"));
        Assert.Equal(4, PlayerPrefs.GetInt("Tank:Prop12"));
        Bill(purchase, "104", "002");
        Assert.Equal(20000, PlayerPrefs.GetInt("Tank:Gold"));
        Bill(purchase, "102", "001");
        Assert.Equal(1, UIManager.level[1]);
        // Paycode 010, bought from a paused shop, resumes play at normal speed and resurrects the
        // player.
        Time.timeScale = 0;
        UIManager.gameState = UIManager.GameState.Shop;
        Bill(purchase, "102", "010");
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(PlayerManager.PlayerState.Resurrection, PlayerManager.playerState);

        // Paycodes map to numbers, with null for an unknown one.
        Assert.Equal(12, MMPurchase.getMoneyCodeByPayCode("012"));
        Assert.Null(MMPurchase.getMoneyCodeByPayCode("999"));
    }

    [Fact]
    public void MMPurchaseMakesOneHuaWeiSDKManager()
    {
        TestScene.Level();
        HuaWeiSDKManager sdk = HuaWeiSDKManager.Getinstance();
        Assert.Same(sdk.gameObject, GameObject.Find("HuaWeiSDKManager"));
        // A second MMPurchase with its own HuaWeiSDKManager prefab leaves the first instance in
        // place.
        GameObject again = LevelScene.Inactive("MMPurchase");
        again.AddComponent<MMPurchase>().huawei = Host.Prefab("HuaWeiSDKManager");
        again.SetActive(true);
        Assert.Same(sdk, HuaWeiSDKManager.Getinstance());
    }
}
