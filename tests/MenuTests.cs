/*
 * Checks the menu scenes through the Play harness: ship and weapon selection, the chest, the
 * upgrade offer, the score screen and the SaveLoad file format. Each test starts from Play.Begin,
 * sets the PlayerPrefs keys the scene should see, loads it, then clicks screen points or presses
 * named buttons and keys. Sprites, Text labels, saved keys and Engine.scene are checked after each
 * step. Some tests load a scene again to try each way out of it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ShipSelectPagesPicksAndSavesTheShip()
    {
        Play.Begin();
        Play.Run("load ShipSelect", "frames 1", "press btnLeft");
        // One btnLeft moves the page so slot1 shows ship 3; the click at 240,300 lands on ship 4,
        // whose description mentions dodging.
        Assert.Equal("Ships/Ship3", Play.Sprite("slot1"));
        Play.Run("click 240 300");
        Assert.Equal(new Vector3(240, 300, -1), GameObject.Find("ShipChoose").transform.position);
        Assert.Equal("Ships/Ship4", Play.Find<SpriteRenderer>("ShipSprite").sprite.name);
        Assert.Contains("dodge", Play.Find<UnityEngine.UI.Text>("ShipDescriptionText").text);
        Play.Run("press btnAccept", "frames 1");
        Assert.Equal(4, PlayerPrefs.GetInt("Ship"));
        Assert.Equal("WeaponSelect", Engine.scene);
        Play.Run("load ShipSelect", "frames 1", "press btnBack");
        Assert.Equal("Menu", Engine.scene);
        Play.Run("load ShipSelect", "key Escape");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void ShipPagesWrapRight()
    {
        Play.Begin();
        Play.Run("load ShipSelect", "frames 1", "press btnRight");
        Assert.Equal("Ships/Ship5", Play.Sprite("slot3"));
        Play.Run("press btnRight");
        // A second page to the right wraps round, so slot3 goes from ship 5 back to ship 2.
        Assert.Equal("Ships/Ship2", Play.Sprite("slot3"));
    }

    [Fact]
    public void WeaponSelectEquipsOnlyUnlockedWeapons()
    {
        Play.Begin();
        PlayerPrefs.SetInt("WeaponUnlocked5", 1);
        Play.Run("load WeaponSelect", "frames 1", "click 190 130");
        Assert.Equal("Gui/Icons/IconLocked", Play.Sprite("slot1"));
        Assert.Equal("Gui/Icons/Icon5", Play.Sprite("slot2"));
        Play.Run("press btnSelect");
        // Select with no unlocked weapon picked leaves WeaponInSlot2 at its default 0, and so does
        // the entry at 80,380.
        Assert.Equal(0, PlayerPrefs.GetInt("WeaponInSlot2", 0));
        Play.Run("click 80 380", "press btnSelect");
        Assert.Equal(0, PlayerPrefs.GetInt("WeaponInSlot2", 0));
        Play.Run("click 80 460", "press btnSelect");
        Assert.Equal(5, PlayerPrefs.GetInt("WeaponInSlot2"));
        Assert.Equal("Gui/Icons/Icon5", Play.Sprite("slot2u"));
        Play.Run("press btnPlay", "frames 1");
        Assert.Equal("Scene1", Engine.scene);
        // Starting the level writes PlayerPrefs.txt under persistentDataPath, where
        // WeaponInSlot2=5 is expected.
        Assert.Contains("WeaponInSlot2=5", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
        Play.Run("load WeaponSelect", "key X");
        Assert.Equal("UpgradeScene", Engine.scene);
        Play.Run("load WeaponSelect", "key Escape");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void AnEquipSlotAndARowMakeTheWeaponId()
    {
        Play.Begin();
        PlayerPrefs.SetInt("WeaponUnlocked14", 1);
        Play.Run("load WeaponSelect", "frames 1", "click 80 300");
        Assert.Equal(0, Play.Find<Slot>("slot5").weaponId);
        Play.Run("click 290 130");
        // The click at 290,130 changes slot5's weaponId from 0 to 2, and Select then stores 14 as
        // WeaponInSlot3.
        Assert.Equal(2, Play.Find<Slot>("slot5").weaponId);
        Assert.Equal(new Vector3(80, 540, -1), GameObject.Find("WeaponChoose").transform.position);
        Play.Run("click 80 300", "press btnSelect");
        Assert.Equal(14, Play.Find<Slot>("slot1u").weaponId);
        Assert.Equal(14, PlayerPrefs.GetInt("WeaponInSlot3"));
    }

    [Fact]
    public void ChestUnlocksALockedWeaponThenAcceptGoesOn()
    {
        Play.Begin();
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("LeveledTimes", 1);
        Play.Run("load ChestScene", "frames 1", "press btnAccept");
        Assert.Equal("ChestScene", Engine.scene);
        // Two opens unlock a single weapon among ids 0 to 7; a -1 default keeps keys that were
        // never set out of the count.
        Play.Run("press btnOpen", "press btnOpen", "frames 1");
        Assert.Null(GameObject.Find("Text"));
        int[] unlocked = Enumerable.Range(0, 20).Where(i => PlayerPrefs.GetInt("WeaponUnlocked" + i, -1) == 1).ToArray();
        Assert.Single(unlocked);
        Assert.InRange(unlocked[0], 0, 7);
        Assert.Equal("Gui/Icons/Icon" + unlocked[0], Play.Find<SpriteRenderer>("loot(Clone)").sprite.name);
        Assert.NotNull(GameObject.Find("Chest"));
        Play.Run("frames 70");
        Assert.Null(GameObject.Find("Chest"));
        Play.Run("press btnAccept", "frames 1");
        // With one level-up pending, Accept leads to UpgradeScene; with none, as below, it leads
        // to WeaponSelect.
        Assert.Equal("UpgradeScene", Engine.scene);

        PlayerPrefs.SetInt("LeveledTimes", 0);
        Play.Run("load ChestScene", "press btnOpen", "press btnAccept");
        Assert.Equal("WeaponSelect", Engine.scene);

        for (int i = 0; i < 20; i++) PlayerPrefs.SetInt("WeaponUnlocked" + i, 1);
        Play.Run("load ChestScene", "press btnOpen", "frames 1");
        // With all 20 weapons unlocked, opening must log no exception.
        Assert.False(Play.Logged("Exception"));
    }

    static int[] Offered()
    {
        // Reads the number after "Upgrades/Icon" in each slot's sprite name, so "Upgrades/Icon12"
        // gives 12.
        return new[] { "slot1", "slot2", "slot3" }.Select(slot => int.Parse(Play.Sprite(slot).Substring("Upgrades/Icon".Length))).ToArray();
    }

    [Fact]
    public void UpgradeSelectSavesThePickAndComesBackWhileLevelUpsRemain()
    {
        Play.Begin();
        PlayerPrefs.SetInt("LeveledTimes", 2);
        Play.Run("load UpgradeScene", "frames 1");
        // Loading the scene uses up one pending level-up, so 2 becomes 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LeveledTimes"));
        Assert.Equal(3, Offered().Distinct().Count());
        Play.Run("key Z", "click 240 500");
        int picked = Offered()[1];
        // The list is indexed by upgrade number 0 to 17, and each entry must appear in that
        // upgrade's description.
        Assert.Contains(new[] { "advanced shielding", "weapon accelerator", "spare parts", "lucky day", "golden barrels", "explosive mind", "energy saving", "new tools", "Alien trophy", "bigger clips", "improved aiming", "Super jets", "hidden bomb", "last standing armor", "spoils of war", "panic reloading", "extra barrel", "shoot what you find!" }[picked], Play.Find<UnityEngine.UI.Text>("UpgradeDescriptionText").text);
        Play.Run("press btnAccept", "frames 2");
        Assert.Equal(1, PlayerPrefs.GetInt("HavingUpgrade" + picked));
        // One level-up was left, so Accept reloads this scene with an offer that leaves out the
        // pick; the next Accept moves on.
        Assert.Equal("UpgradeScene", Engine.scene);
        Assert.DoesNotContain(picked, Offered());
        Play.Run("press btnAccept", "frames 1");
        Assert.Equal("WeaponSelect", Engine.scene);
    }

    /// <summary>
    /// Every upgrade not listed is owned, so only the listed ones may be offered. With two left,
    /// the three slots repeat them, and Distinct folds the repeats before the sorted comparison.
    /// </summary>
    [Theory]
    [InlineData(new[] { 3, 7, 11 })]
    [InlineData(new[] { 0, 5, 9 })]
    [InlineData(new[] { 4, 12 })]
    public void TheUpgradeOfferLeavesOutOwnedOnes(int[] notOwned)
    {
        Play.Begin();
        for (int i = 0; i < 18; i++)
        {
            if (!notOwned.Contains(i)) PlayerPrefs.SetInt("HavingUpgrade" + i, 1);
        }
        Play.Run("load UpgradeScene", "frames 1");
        Assert.Equal(notOwned, Offered().Distinct().OrderBy(i => i));
    }

    [Fact]
    public void ScoreScreenReportsTheKills()
    {
        Play.Begin();
        PlayerPrefs.SetInt("Kills", 17);
        Play.Run("load ScoreScene", "frames 1");
        Assert.Equal("Score:\n17", Play.Find<UnityEngine.UI.Text>("Text").text);
        // The kills are reported to the leaderboard id as a long score of 17.
        Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("LEADERBOARD_ID_PLACEHOLDER", 17), Social.reportedScores);
        Play.Run("press btnLeaderboards");
        Assert.True(Play.Logged("leaderboard LEADERBOARD_ID_PLACEHOLDER: 17"));
        Play.Run("press btnMenu", "frames 1");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void SaveLoadRoundTripsAndRefusesMissingOrShortFiles()
    {
        Play.Begin();
        // Names start with "/" and become files under persistentDataPath ending in .gd, as the
        // hand-written short file shows.
        SaveLoad.Save("/weapons", new[] { 4, 0, 7 });
        Assert.Equal(new[] { 4, 0, 7 }, SaveLoad.Load("/weapons"));
        SaveLoad.Save("/nothing", null);
        Assert.Null(SaveLoad.Load("/nothing"));
        Assert.Null(SaveLoad.Load("/missing"));
        File.WriteAllBytes(Application.persistentDataPath + "/short.gd", new byte[] { 5, 0, 0, 0, 1, 0, 0, 0 });
        // An eight-byte file is refused and loads as null.
        Assert.Null(SaveLoad.Load("/short"));
    }
}
