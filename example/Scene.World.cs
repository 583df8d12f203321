/*
 * Builds the menu and world objects: two rune upgrade panels, a room transition, a camera limit, a
 * dialogue zone, a skill pickup and a box. The three rune materials are made first, because
 * UpgPanel links each panel to these shared ItemScript objects. updEquip on the canvas then holds
 * all runes and both panels. The world triggers stand at fixed x positions from 300 to 800 along
 * the ground line, each with its script's links set as in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu and world objects: the rune upgrade panels (a normal and a unique rune) with the stocks
/// they share, a room transition with the next room's set, a camera-limit zone, a dialogue trigger,
/// a skill pickup and a box with two items.
/// </summary>
public partial class Scene
{
    public UpgRune upgRune, upgUniqueRune;
    public ItemScript runeShards, runePowder, runeHeart;
    public GameObject transRoom, nextRoom, backgroundOn, backgroundOff, blackScreen, plotObject;
    public GameObject camZone, dialogueZone, dialogue, skillPickup, skillMessage, box, boxItem_1, boxItem_2;

    void BuildWorldObjects()
    {
        //УЛУЧШЕНИЕ РУН
        runeShards = Item("RuneShards").GetComponent<ItemScript>();
        // Five shards, five powder and two hearts; UpgPanel only links these objects, so both
        // panels read the same counts.
        runeShards.number = 5;
        runePowder = Item("RunePowder").GetComponent<ItemScript>();
        runePowder.number = 5;
        runeHeart = Item("RuneHeart").GetComponent<ItemScript>();
        runeHeart.number = 2;
        // runes[0] is FireSwordRune; runes[3] is PoisSwordRune, the last sword index and so the
        // sword's unique rune, which gets the extra heart material.
        upgRune = UpgPanel("UpgRune", runes[0], false);
        upgUniqueRune = UpgPanel("UpgUniqueRune", runes[3], true);
        updEquip equip = canvas.AddComponent<updEquip>();
        equip.runes = runes;
        equip.upgRunes = new[] { upgRune, upgUniqueRune };

        //ПЕРЕХОД В КОМНАТУ
        transRoom = Trigger("TransRoom", "Untagged", null, 300, 0);
        TransRoom tr = transRoom.AddComponent<TransRoom>();
        // The hero's target in the next room is at x 500, the same x as the next room's anchor and
        // ground below.
        tr.heroPos = Obj("NextRoomHeroPos", null, 500, 2).transform;
        // The second background starts hidden and the first active; each object goes both to
        // TransRoom and to a scene field that the caller can read.
        tr.BackgroundOn = backgroundOn = Hidden("Background_2", null);
        tr.BackgroundOff = backgroundOff = Obj("Background_1");
        tr.blackBack = blackScreen = Obj("BlackScreen", canvas);
        blackScreen.AddComponent<Animator>();
        // The next room's set is a prefab kept inactive; its anchor and ground are added as
        // children after that, so they stay inside it.
        tr.nextRoomObjects = nextRoom = Prefab("NextRoomObjects");
        nextRoom.SetActive(false);
        nextRoom.AddComponent<LinkToObjects>().Obj_1 = Obj("NextRoomAnchor", nextRoom, 500, 0);
        // This ground at x 500, y -1 is tagged Ground like the main ground, under the next room's
        // set.
        Trigger("NextRoomGround", "Ground", nextRoom, 500, -1);
        tr.plotObject = plotObject = Hidden("PlotObject", null);
        tr.plotName = "Plot_1";

        //ЗОНА КАМЕРЫ
        camZone = Trigger("CamLimit", "Untagged", null, 600, 0);
        camZone.AddComponent<camLimit>().x = true;

        //ДИАЛОГ И НАВЫК
        dialogueZone = Trigger("DialogueTrigger", "Untagged", null, 700, 0);
        dialogueZone.AddComponent<PlotObject>();
        dialogueZone.AddComponent<dialogueTrigger>().dialogueObject = dialogue = Hidden("Dialogue", canvas);
        skillPickup = Trigger("SkillPickup", "Untagged", null, 750, 0);
        skillPickup.AddComponent<PlotObject>();
        GetSkill gs = skillPickup.AddComponent<GetSkill>();
        // The skill message on the canvas starts hidden; this pickup turns on kickDown and
        // HighJump.
        gs.messageObj = skillMessage = Hidden("SkillMessage", canvas);
        gs.kickDown = true;
        gs.HighJump = true;

        //СУНДУК
        box = Trigger("Box", "Untagged", null, 800, 0);
        box.AddComponent<Animator>();
        BoxScript bs = box.AddComponent<BoxScript>();
        bs.hero = hero;
        bs.boxName = "Box_1";
        // The two items flank the box at x 799 and 801, one unit up, tagged Item, with their
        // colliders switched off at the start.
        bs.item_1 = boxItem_1 = Trigger("BoxItem_1", "Item", box, 799, 1);
        bs.item_2 = boxItem_2 = Trigger("BoxItem_2", "Item", box, 801, 1);
        boxItem_1.GetComponent<BoxCollider2D>().enabled = false;
        boxItem_2.GetComponent<BoxCollider2D>().enabled = false;
        Sounds(bs);
    }

    /// <summary>A rune's upgrade panel on the canvas; the rune is still locked.</summary>
    UpgRune UpgPanel(string name, GameObject rune, bool unique)
    {
        // An instance method because it reads canvas and the rune materials, so it can only run
        // after those exist.
        GameObject panel = Obj(name, canvas);
        UpgRune u = panel.AddComponent<UpgRune>();
        u.runeObj = rune;
        u.canv = canvas;
        u.UniqueRune = unique;
        u.damageText = UI<Text>("DamageText", panel);
        u.levelText = UI<Text>("LevelText", panel);
        u.requiredText = UI<Text>("RequiredText", panel);
        u.runeShardObj = runeShards.gameObject;
        // Label puts the Russian text on the Text and the English text in EnglishText.
        u.runeShardText = Label("RuneShardText", panel, "Осколки руны", "Rune shards");
        u.powderObj = runePowder.gameObject;
        u.powderText = Label("PowderText", panel, "Рунная пыль", "Rune powder");
        // Only the unique panel gets the third material, the rune heart, with its label.
        if (unique)
        {
            u.addMat = runeHeart.gameObject;
            u.addMatText = Label("AddMatText", panel, "Сердце руны", "Rune heart");
        }
        u.Icon = HiddenImage("Icon", panel);
        u.LockIcon = UI<Image>("LockIcon", panel);
        u.RuneButton = UI<Button>("RuneButton", panel);
        // The rune button starts off, to match the lock icon that is shown while the rune's icon
        // stays hidden.
        u.RuneButton.interactable = false;
        u.UpgButton = UI<Button>("UpgButton", panel);
        u.defaultColor = new Color(1, 1, 1);
        u.notEnoughColor = new Color(0.8f, 0.1f, 0.1f);
        // These texts are written to the rune's own runeScript, so each panel sets the same five
        // multiplier strings on its rune.
        runeScript rs = rune.GetComponent<runeScript>();
        rs.lvl_1_DmgCountText = "x1.2";
        rs.lvl_2_DmgCountText = "x1.4";
        rs.lvl_3_DmgCountText = "x1.6";
        rs.lvl_4_DmgCountText = "x1.8";
        rs.lvl_5_DmgCountText = "x2";
        return u;
    }

    static Text Label(string name, GameObject parent, string ruText, string engText)
    {
        Text t = UI<Text>(name, parent);
        t.text = ruText;
        t.gameObject.AddComponent<EnglishText>().engText = engText;
        return t;
    }
}
