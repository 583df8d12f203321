using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : IDisposable
{
    readonly CultureInfo culture = CultureInfo.CurrentUICulture;
    public void Dispose() { CultureInfo.CurrentUICulture = culture; }

    static Scene Start(string lang)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(lang);
        return TestScene.Start();
    }

    // The panel shows the next step's cost in English; Upgrade spends the shared stock and
    // refreshes this rune's skills and the other panel.
    [Fact]
    public void RunePanelShowsCostAndUpgradeSpendsStock()
    {
        Scene s = Start("en-US");
        s.runes[0].GetComponent<Equipment>().isOpen = true;
        UpgRune u = s.upgRune, other = s.upgUniqueRune;
        u.upd();
        other.upd();
        Assert.True(u.RuneButton.interactable);
        Assert.True(u.Icon.gameObject.activeSelf);
        Assert.False(u.LockIcon.gameObject.activeSelf);
        Assert.Equal("1", u.levelText.text);
        Assert.Equal("x1.2", u.damageText.text);
        Assert.Equal("Rune shards 2 pcs. (5)", u.runeShardText.text);
        Assert.Equal("Rune powder 3 pcs. (5)", u.powderText.text);
        Assert.Equal("Rune heart 2 pcs. (2)", other.addMatText.text);
        Assert.True(u.UpgButton.interactable);
        Assert.True(other.UpgButton.interactable);
        Assert.False(other.RuneButton.interactable);

        u.Upgrade();
        runeScript rs = s.runes[0].GetComponent<runeScript>();
        Assert.Equal(2, rs.runeLevel);
        Assert.True(rs.Skill_2_ButtonCanvas.interactable);
        Assert.False(rs.Skill_3_ButtonCanvas.interactable);
        Assert.Equal((3, 2), (s.runeShards.number, s.runePowder.number));
        Assert.Equal("x1.4", u.damageText.text);
        Assert.Equal("Rune shards 3 pcs. (3)", u.runeShardText.text);
        Assert.Equal("Rune powder 4 pcs. (2)", u.powderText.text);
        Assert.Equal(u.defaultColor, u.runeShardText.color);
        Assert.Equal(u.notEnoughColor, u.powderText.color);
        Assert.False(u.UpgButton.interactable);
        // The other panel sees the stock left and no longer offers its step.
        Assert.Equal("Rune powder 3 pcs. (2)", other.powderText.text);
        Assert.Equal(other.notEnoughColor, other.powderText.color);
        Assert.False(other.UpgButton.interactable);
    }

    // Levels 0 to 5 of both panels in Russian: cost n+1 shards, n+2 powder (n+1 hearts), each
    // shortfall red, Upgrade on only when all are covered; level 5 hides the cost lines.
    [Fact]
    public void RunePanelLevelsInRussian()
    {
        Scene s = Start("ru-RU");
        foreach (UpgRune u in new[] { s.upgRune, s.upgUniqueRune })
        {
            runeScript rs = u.runeObj.GetComponent<runeScript>();
            u.damageText.text = "-";
            for (int n = 0; n <= 4; n++)
            {
                rs.runeLevel = n;
                u.upd();
                Assert.Equal(n == 0 ? "-" : "x" + (1 + n * 0.2f).ToString(CultureInfo.InvariantCulture), u.damageText.text);
                Assert.Equal($"Осколки руны {n + 1} шт. (5)", u.runeShardText.text);
                Assert.Equal($"Рунная пыль {n + 2} шт. (5)", u.powderText.text);
                Assert.Equal(n + 2 > 5 ? u.notEnoughColor : u.defaultColor, u.powderText.color);
                bool heart = !u.UniqueRune || n + 1 <= 2;
                if (u.UniqueRune)
                {
                    Assert.Equal($"Сердце руны {n + 1} шт. (2)", u.addMatText.text);
                    Assert.Equal(heart ? u.defaultColor : u.notEnoughColor, u.addMatText.color);
                }
                Assert.Equal(n + 2 <= 5 && heart, u.UpgButton.interactable);
            }
            rs.runeLevel = 5;
            u.upd();
            Assert.Equal("x2", u.damageText.text);
            Assert.False(u.requiredText.gameObject.activeSelf || u.runeShardText.gameObject.activeSelf || u.powderText.gameObject.activeSelf);
            Assert.False(u.UpgButton.interactable);
        }
        Assert.False(s.upgUniqueRune.addMatText.gameObject.activeSelf);

        s.runes[3].GetComponent<runeScript>().runeLevel = 1;
        s.upgUniqueRune.Upgrade();
        Assert.Equal((3, 2, 0), (s.runeShards.number, s.runePowder.number, s.runeHeart.number));
        Assert.Equal("Сердце руны 3 шт. (0)", s.upgUniqueRune.addMatText.text);
    }

    static void Fade(Scene s, float seconds)
    {
        for (float t = 0; t < seconds - 0.01f; t += 0.02f)
        {
            Scene.Contact(s.transRoom, "OnTriggerStay2D", s.hero);
            Engine.Frame();
        }
    }

    // A "Hero" contact fades to black; after 0.3 s the hero and camera are in the next
    // room, the backgrounds switch, the old room goes and the next set is spawned and handed on.
    [Fact]
    public void RoomTransitionMovesHeroAndSwapsRoomObjects()
    {
        Scene s = TestScene.Start();
        Animator black = s.blackScreen.GetComponent<Animator>();
        s.HC.startWatSplash = true;
        Fade(s, 0.28f);
        Assert.True(black.GetBool("On"));
        Assert.Equal(0, s.hero.transform.position.x);
        Assert.True(s.room != null);

        Fade(s, 0.04f);
        Assert.False(black.GetBool("On"));
        Assert.Equal(new Vector3(500, 2, 0), s.hero.transform.position);
        Assert.Equal(new Vector3(500, 5, -42), s.cam.transform.position);
        Assert.True(s.backgroundOn.activeSelf);
        Assert.False(s.backgroundOff.activeSelf);
        Assert.False(s.HC.startWatSplash);
        Assert.True(s.room == null);
        GameObject set = s.HS.nextRoomObjects;
        Assert.Equal("NextRoomObjects(Clone)", set.name);
        Assert.True(set.activeSelf);
        Assert.Equal(set.transform, set.GetComponent<LinkToObjects>().Obj_1.transform.parent);
        Assert.True(s.plotObject.activeSelf);
    }

    // A second transition replaces the spawned set; the plot object stays hidden once its key is saved.
    [Fact]
    public void SecondTransitionReplacesSetAndSavedPlotStaysHidden()
    {
        Scene s = TestScene.Start();
        PlayerPrefs.SetInt("Plot_1", 1);
        Fade(s, 0.32f);
        GameObject first = s.HS.nextRoomObjects;
        Fade(s, 0.32f);
        Assert.True(first == null);
        Assert.True(s.HS.nextRoomObjects != null && s.HS.nextRoomObjects.activeSelf);
        Assert.False(s.plotObject.activeSelf);
    }

    // Inside the zone the camera stops following on x only; leaving gives it back.
    [Fact]
    public void CameraLimitStopsFollowingOnItsAxis()
    {
        Scene s = TestScene.Start();
        Scene.Contact(s.camZone, "OnTriggerStay2D", s.weapon);
        Assert.True(s.HC.camFollowX);
        Scene.Contact(s.camZone, "OnTriggerStay2D", s.hero);
        s.hero.transform.position = new Vector3(10, 4, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 7, -42), s.cam.transform.position);

        Scene.Contact(s.camZone, "OnTriggerExit2D", s.hero);
        Engine.Frame();
        Assert.Equal(new Vector3(10, 7, -42), s.cam.transform.position);
    }

    // The dialogue opens, control is taken, menus close and the trigger is used up.
    [Fact]
    public void DialogueTriggerTakesControlOnce()
    {
        Scene s = TestScene.Start();
        s.canv.menus[0].SetActive(true);
        s.HC.roll = s.HC.leftM = true;
        Scene.Contact(s.dialogueZone, "OnTriggerEnter2D", s.hero);
        Assert.True(s.dialogue.activeSelf);
        Assert.False(s.HC.ControlOn || s.HC.roll || s.HC.leftM || s.canv.menus[0].activeSelf);
        Assert.True(s.dialogueZone.GetComponent<PlotObject>().isTrue);

        s.HC.ControlOn = true;
        Scene.Contact(s.dialogueZone, "OnTriggerEnter2D", s.hero);
        Assert.True(s.HC.ControlOn);
    }

    // The pickup shows its message, pauses the game, grants each flagged skill with its
    // message, and is used up.
    [Fact]
    public void SkillPickupGrantsFlaggedSkillsOnce()
    {
        Scene s = TestScene.Start();
        s.canv.menus[1].SetActive(true);
        Scene.Contact(s.skillPickup, "OnTriggerEnter2D", s.hero);
        Assert.True(s.skillMessage.activeSelf);
        Assert.True(s.skillPickup.GetComponent<PlotObject>().isTrue);
        Assert.False(s.canv.menus[1].activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal((true, false, false, true), (s.HC.kickDownSkill, s.HC.DoubleJumpSkill, s.HC.FrostResistanceSkill, s.HC.HighJumpSkill));
        Assert.Equal(new[] { true, false, false, true }, s.canv.skillMessages.Select(m => m.activeSelf));

        Scene.Contact(s.skillPickup, "OnTriggerEnter2D", s.hero);
        Assert.Single(s.canvas.GetComponent<AudioSource>().played, c => c == s.HC.helpSound);
    }

    // A weapon opens the box once with both sounds; its items become pickable after
    // 0.6 s; a saved box loads open with its items gone.
    [Fact]
    public void BoxOpensOnceAndLoadsOpen()
    {
        Scene s = TestScene.Start();
        BoxScript box = s.box.GetComponent<BoxScript>();
        var played = s.canvas.GetComponent<AudioSource>().played;
        Scene.Contact(s.box, "OnTriggerEnter2D", s.weapon);
        Scene.Contact(s.box, "OnTriggerEnter2D", s.weapon);
        Assert.True(s.box.GetComponent<Animator>().GetBool("Open"));
        Assert.Equal(new[] { box.boxOpen, s.HC.PunchDamage }, played);
        Engine.Run(0.56f);
        Assert.False(s.boxItem_1.GetComponent<BoxCollider2D>().enabled);
        Engine.Run(0.08f);
        Assert.True(s.boxItem_1.GetComponent<BoxCollider2D>().enabled && s.boxItem_2.GetComponent<BoxCollider2D>().enabled);

        box.saveBox();
        s = Scene.Build();
        Engine.Frame();
        Assert.True(s.box.GetComponent<Animator>().GetBool("LoadOpen"));
        Assert.False(s.boxItem_1.activeSelf || s.boxItem_2.activeSelf);
        Scene.Contact(s.box, "OnTriggerEnter2D", s.weapon);
        Assert.False(s.box.GetComponent<Animator>().GetBool("Open"));
    }

    // Only a weapon opens a box, and a box not opened saves nothing: it stays closed on a new scene.
    [Fact]
    public void BoxIgnoresOtherContactsAndUnopenedSaveKeepsItClosed()
    {
        Scene s = TestScene.Start();
        Scene.Contact(s.box, "OnTriggerEnter2D", s.hero);
        s.box.GetComponent<BoxScript>().saveBox();
        Assert.False(s.box.GetComponent<BoxScript>().isOpen);
        s = Scene.Build();
        Engine.Frame();
        Assert.False(s.box.GetComponent<BoxScript>().isOpen);
        Assert.True(s.boxItem_1.activeSelf);
    }
}
