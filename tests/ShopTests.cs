/*
 * Checks PackShop's contents for each pack type, and how opening and closing it pauses and resumes
 * play. Open builds the popup inactive with five item slots, each holding a UISprite and a
 * UILabel, then activates it and steps one frame before the test uses it. Tests that differ in
 * gameState before opening show that the pause and resume happen only from play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static PackShop Open()
    {
        GameObject popup = LevelScene.Inactive("PackShop");
        PackShop shop = popup.AddComponent<PackShop>();
        shop.title = popup.AddComponent<UILabel>();
        shop.item = new Transform[5];
        shop.icon = new UISprite[5];
        shop.itemLabel = new UILabel[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject item = new GameObject("Item" + i);
            item.transform.parent = popup.transform;
            shop.item[i] = item.transform;
            shop.icon[i] = item.AddComponent<UISprite>();
            shop.itemLabel[i] = item.AddComponent<UILabel>();
        }
        popup.SetActive(true);
        Host.Step(0.02f);
        return shop;
    }

    [Fact]
    public void InitShowsEachPack()
    {
        TestScene.Reset();
        PackShop shop = Open();
        string[] expected =
        {
            "Beginner's Pack: firepower Power x4 60, fixbox Medicine Chest x4 60, shield Shield x4 60, speed Speed Up x4 60, -",
            "Warlord's Pack: gold Gold x100000 79, firepower Power x2 60, fixbox Medicine Chest x2 60, -, -",
            "Super's Pack: gold Gold x500000 79, firepower Power x4 60, fixbox Medicine Chest x4 60, shield Shield x4 60, speed Speed Up x4 60",
            "Level Pack: gold Gold x50000 79, firepower Power x1 60, fixbox Medicine Chest x1 60, -, -",
            "Level Pack: gold Gold x50000 79, shield Shield x1 60, speed Speed Up x1 60, -, -",
            "Level Pack: firepower Power x1 60, fixbox Medicine Chest x1 60, shield Shield x1 60, speed Speed Up x1 60, -",
        };
        for (int type = 0; type < expected.Length; type++)
        {
            // Casting the loop index walks the six pack types by numeric value.
            shop.Init((PackShop.PackType)type);
            // Each pack is flattened to its title and, per slot, the sprite name, label text and
            // icon x-scale, or - for a hidden slot; gold icons are expected at scale 79 and the
            // rest at 60.
            string shown = shop.title.text + ": " + string.Join(", ", Enumerable.Range(0, 5).Select(i => !shop.item[i].gameObject.activeSelf ? "-" :
                shop.icon[i].spriteName + " " + shop.itemLabel[i].text + " " + shop.icon[i].transform.localScale.x));
            Assert.Equal(expected[type], shown);
        }
    }

    [Fact]
    public void OpenedInPlayPausesPaysAndCloses()
    {
        TestScene.Level();
        Host.Step(0.02f);
        PackShop shop = Open();
        // Opening during play switches to the Shop state and stops time.
        Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
        Assert.Equal(0, Time.timeScale);
        shop.Init(PackShop.PackType.warlord);
        // The receive button on the warlord pack asks to pay product 1.
        string output = TestScene.Output(() => shop.gameObject.SendMessage("ButtonMessage", new GameObject("ReciveBtn")));
        Assert.Contains("[activity] Pay 1", output);

        // Closing destroys the popup, returns to play, removes BackGround and lets time run again,
        // so an NPC has spawned within 1.1 seconds.
        shop.gameObject.SendMessage("ButtonMessage", new GameObject("Close"));
        Assert.Null(GameObject.Find("PackShop"));
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Null(GameObject.Find("BackGround"));
        float time = Time.time;
        Host.Run(1.1f);
        Assert.True(Time.time > time + 1);
        Assert.NotNull(NPCManager.SceneNpc[0]);
    }

    [Fact]
    public void OpenedOutsidePlayLeavesStateAlone()
    {
        TestScene.Level();
        UIManager.gameState = UIManager.GameState.Shop;
        PackShop shop = Open();
        // Opened outside play, the shop leaves time, state and BackGround as they were, both on
        // opening and on closing.
        Assert.Equal(1, Time.timeScale);
        shop.gameObject.SendMessage("ButtonMessage", new GameObject("Close"));
        Assert.Null(GameObject.Find("PackShop"));
        Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
        Assert.NotNull(GameObject.Find("BackGround"));
    }
}
