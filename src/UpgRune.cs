/*
 * Spends materials to raise a rune's level and keeps the rune's upgrade panel in step with the
 * stock on hand. Upgrade reads runeScript.runeLevel from runeObj and subtracts that level's cost
 * from the ItemScript.number of the shard, powder and, when UniqueRune is set, addMat objects. It
 * then raises the level and calls upd, which redraws the level, damage and cost labels. upd also
 * enables UpgButton only when every stock covers the cost. At level L the cost is L+1 shards, L+2
 * powder and L+1 of addMat, so level 3 costs 4, 5 and 4.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each referenced object must carry the component the code asks of it: runeObj needs runeScript
/// and Equipment, the material objects need ItemScript, canv needs updEquip, and the material Text
/// labels need EnglishText.
/// </summary>
public class UpgRune : MonoBehaviour {

    /// <summary>
    /// Source of the rune's level, its per-level damage strings and its isOpen flag. Upgrade is the
    /// only place here that writes to it, through runeLevel.
    /// </summary>
    public GameObject runeObj;
    /// <summary>
    /// Written only at levels 1 to 5, so at level 0 it keeps whatever text it already had.
    /// </summary>
    public Text damageText;
    public Text levelText;
    /// <summary>
    /// upd only ever hides this label, at level 5, and nothing in this class shows it again.
    /// </summary>
    public Text requiredText;
    /// <summary>
    /// Its ItemScript.number is both the stock printed in parentheses on runeShardText and the
    /// count that Upgrade subtracts from.
    /// </summary>
    public GameObject runeShardObj;
    public Text runeShardText;
    public GameObject powderObj;
    public Text powderText;

    /// <summary>
    /// Touched only when UniqueRune is true, so a plain rune never reads addMat or addMatText.
    /// </summary>
    public GameObject addMat;
    public Text addMatText;

    /// <summary>
    /// Label prefixes taken from the three material labels once, before upd first overwrites those
    /// labels with prefix plus cost. text_3 is filled only on the UniqueRune path.
    /// </summary>
    string text_1, text_2, text_3;

    /// <summary>
    /// Becomes true after the first upd call. Later calls then reuse the stored prefixes instead of
    /// reading back label text that already holds a cost suffix, which would stack a new suffix
    /// onto the old one each time.
    /// </summary>
    bool labelsCaptured;

    /// <summary>
    /// Shown and hidden by upd together with RuneButton once the rune's Equipment.isOpen is true.
    /// </summary>
    public Image Icon;
    public Image LockIcon;

    /// <summary>
    /// upd only ever sets this to interactable and never sets it back, so unlocking is one-way
    /// within this class.
    /// </summary>
    public Button RuneButton;
    /// <summary>
    /// Its interactable flag is the only stock check on the upgrade path, because Upgrade itself
    /// subtracts without comparing counts.
    /// </summary>
    public Button UpgButton;

    /// <summary>
    /// Each cost label gets notEnoughColor when its stock is below that level's requirement, and
    /// defaultColor otherwise.
    /// </summary>
    public Color defaultColor, notEnoughColor;

    /// <summary>
    /// Must hold an updEquip component, whose UpgRunesUpd runs at the end of every Upgrade.
    /// </summary>
    public GameObject canv;

    /// <summary>
    /// Chooses the three-material path, which adds addMat to costs, labels and the button gate,
    /// over the two-material path.
    /// </summary>
    public bool UniqueRune;

    /// <summary>
    /// Costs are read from the level before it is raised. For example, a unique rune at level 2
    /// with 5 shards, 6 powder and 4 addMat is left with 2, 2 and 1 and moves to level 3.
    /// </summary>
    public void Upgrade() {
        if (UniqueRune != true) {
            // These are separate ifs rather than else-ifs, but none of them changes runeLevel,
            // which is only raised after both chains, so at most one branch runs. At level 5 or
            // higher no branch matches.
            if (runeObj.GetComponent<runeScript>().runeLevel == 0) {
                runeShardObj.GetComponent<ItemScript>().number--;
                powderObj.GetComponent<ItemScript>().number -= 2;
            }
            // Level 1 costs 2 shards and 3 powder; each further level adds one of each, up to 5
            // and 6 at level 4.
            if (runeObj.GetComponent<runeScript>().runeLevel == 1) {
                runeShardObj.GetComponent<ItemScript>().number -= 2;
                powderObj.GetComponent<ItemScript>().number -= 3;
            }
            if (runeObj.GetComponent<runeScript>().runeLevel == 2) {
                runeShardObj.GetComponent<ItemScript>().number -= 3;
                powderObj.GetComponent<ItemScript>().number -= 4;
            }
            if (runeObj.GetComponent<runeScript>().runeLevel == 3) {
                runeShardObj.GetComponent<ItemScript>().number -= 4;
                powderObj.GetComponent<ItemScript>().number -= 5;
            }
            if (runeObj.GetComponent<runeScript>().runeLevel == 4) {
                runeShardObj.GetComponent<ItemScript>().number -= 5;
                powderObj.GetComponent<ItemScript>().number -= 6;
            }
        }
        else {
            // The unique costs match the plain ones, plus addMat equal to the shard count: 1 at
            // level 0, rising by one per level to 5 at level 4.
            if (runeObj.GetComponent<runeScript>().runeLevel == 0) {
                runeShardObj.GetComponent<ItemScript>().number--;
                powderObj.GetComponent<ItemScript>().number -= 2;
                addMat.GetComponent<ItemScript>().number--;
            }
            if (runeObj.GetComponent<runeScript>().runeLevel == 1) {
                runeShardObj.GetComponent<ItemScript>().number -= 2;
                powderObj.GetComponent<ItemScript>().number -= 3;
                addMat.GetComponent<ItemScript>().number -= 2;
            }
            if (runeObj.GetComponent<runeScript>().runeLevel == 2) {
                runeShardObj.GetComponent<ItemScript>().number -= 3;
                powderObj.GetComponent<ItemScript>().number -= 4;
                addMat.GetComponent<ItemScript>().number -= 3;
            }
            if (runeObj.GetComponent<runeScript>().runeLevel == 3) {
                runeShardObj.GetComponent<ItemScript>().number -= 4;
                powderObj.GetComponent<ItemScript>().number -= 5;
                addMat.GetComponent<ItemScript>().number -= 4;
            }
            if (runeObj.GetComponent<runeScript>().runeLevel == 4) {
                runeShardObj.GetComponent<ItemScript>().number -= 5;
                powderObj.GetComponent<ItemScript>().number -= 6;
                addMat.GetComponent<ItemScript>().number -= 5;
            }
        }
        // The level is raised only after the deduction, because the branches above choose the cost
        // by the level the rune had before the upgrade.
        runeObj.GetComponent<runeScript>().runeLevel++;
        // runeScript.buttons is called on the rune after the new level is set.
        runeObj.GetComponent<runeScript>().buttons();
        // upd runs after the increment, so the panel shows the next level's cost and the stock
        // left after the deduction.
        upd();
        // The equipment-level refresh on canv runs last, once this panel already reflects the new
        // level.
        canv.GetComponent<updEquip>().UpgRunesUpd();
    }

    /// <summary>
    /// Redraws the panel for the rune's current level. The two top-level branches do the same
    /// steps, and the UniqueRune branch also handles addMat. Cost counts in the labels are fixed
    /// text matching the Upgrade table, so a change to one table must be made in the other as well.
    /// </summary>
    public void upd() {
        if (UniqueRune != true) {
            // translate is run before each label's text is read, so the stored prefix is whatever
            // translate leaves in the label.
            if (labelsCaptured != true) {
                runeShardText.GetComponent<EnglishText>().translate();
                powderText.GetComponent<EnglishText>().translate();
                text_1 = runeShardText.text;
                text_2 = powderText.text;
                labelsCaptured = true;
            }

            // When isOpen is false nothing here changes, so the button, icon and lock keep their
            // current state.
            if (runeObj.GetComponent<Equipment>().isOpen == true) {
                RuneButton.interactable = true;
                Icon.gameObject.SetActive(true);
                LockIcon.gameObject.SetActive(false);
            }

            // Shows the raw level number, 0 to 5 on the paths handled below.
            levelText.text = "" + runeObj.GetComponent<runeScript>().runeLevel;

            // Level 0 sets only the cost labels and gate and leaves damageText untouched.
            if (runeObj.GetComponent<runeScript>().runeLevel == 0) {
                // Russian, Ukrainian and Belarusian system languages get the "шт." unit and every
                // other language gets "pcs.". With 7 shards the label reads the prefix, then " 1
                // pcs. (7)".
                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 1 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 2 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                } else {
                    runeShardText.text = "" + text_1 + " 1 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 2 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                }

                // The threshold equals this level's shard cost, so 0 shards shows notEnoughColor
                // and 1 or more shows defaultColor.
                if(runeShardObj.GetComponent<ItemScript>().number < 1) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if(powderObj.GetComponent<ItemScript>().number < 2) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                // Both stocks must cover the cost at once. With 3 shards but 1 powder the powder
                // label turns notEnoughColor and the button stays disabled.
                if(runeShardObj.GetComponent<ItemScript>().number >= 1 && powderObj.GetComponent<ItemScript>().number >= 2) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
                
            }
            // From level 1 on, damageText takes that level's damage string from runeScript before
            // the cost labels are rebuilt.
            if (runeObj.GetComponent<runeScript>().runeLevel == 1) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_1_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 2 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 3 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                } else {
                    runeShardText.text = "" + text_1 + " 2 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 3 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                }

                // The thresholds here are 2 shards and 3 powder, the same numbers Upgrade
                // subtracts at level 1.
                if (runeShardObj.GetComponent<ItemScript>().number < 2) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 3) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 2 && powderObj.GetComponent<ItemScript>().number >= 3) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            // Level 2 needs 3 shards and 4 powder, both in the labels and in the gate.
            if (runeObj.GetComponent<runeScript>().runeLevel == 2) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_2_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 3 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 4 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                } else {
                    runeShardText.text = "" + text_1 + " 3 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 4 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 3) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 4) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 3 && powderObj.GetComponent<ItemScript>().number >= 4) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            // Level 3 needs 4 shards and 5 powder.
            if (runeObj.GetComponent<runeScript>().runeLevel == 3) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_3_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 4 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 5 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                } else {
                    runeShardText.text = "" + text_1 + " 4 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 5 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 4) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 5) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 4 && powderObj.GetComponent<ItemScript>().number >= 5) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            // Level 4 is the last level with a cost, 5 shards and 6 powder, and paying it leads to
            // the level 5 state below.
            if (runeObj.GetComponent<runeScript>().runeLevel == 4) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_4_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 5 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 6 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                } else {
                    runeShardText.text = "" + text_1 + " 5 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 6 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 5) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 6) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 5 && powderObj.GetComponent<ItemScript>().number >= 6) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            // Level 5 has no further cost: the required and cost labels are hidden and the upgrade
            // button disabled. Because nothing in this class reactivates those labels, the panel
            // stays in this state.
            if (runeObj.GetComponent<runeScript>().runeLevel == 5) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_5_DmgCountText;
                requiredText.gameObject.SetActive(false);
                runeShardText.gameObject.SetActive(false);
                powderText.gameObject.SetActive(false);
                UpgButton.interactable = false;
            }
        }
        else {
            // Same one-time capture as the plain path, with the addMat label prefix stored in
            // text_3 as well.
            if (labelsCaptured != true) {
                runeShardText.GetComponent<EnglishText>().translate();
                powderText.GetComponent<EnglishText>().translate();
                addMatText.GetComponent<EnglishText>().translate();
                text_1 = runeShardText.text;
                text_2 = powderText.text;
                text_3 = addMatText.text;
                labelsCaptured = true;
            }

            // The same one-way unlock as the plain path.
            if (runeObj.GetComponent<Equipment>().isOpen == true) {
                RuneButton.interactable = true;
                Icon.gameObject.SetActive(true);
                LockIcon.gameObject.SetActive(false);
            }

            levelText.text = "" + runeObj.GetComponent<runeScript>().runeLevel;

            // Unique level 0 costs 1 shard, 2 powder and 1 addMat, matching what Upgrade subtracts
            // at that level.
            if (runeObj.GetComponent<runeScript>().runeLevel == 0) {
                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 1 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 2 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    // The addMat label follows the shard label's count, since both costs are L+1
                    // at level L.
                    addMatText.text = "" + text_3 + " 1 pcs. (" + addMat.GetComponent<ItemScript>().number + ")";
                }
                else {
                    runeShardText.text = "" + text_1 + " 1 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 2 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 1 шт. (" + addMat.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 1) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 2) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                // addMat gets its own colour check, so each short material is marked separately
                // while the others keep defaultColor.
                if (addMat.GetComponent<ItemScript>().number < 1) {
                    addMatText.color = notEnoughColor;
                }
                else {
                    addMatText.color = defaultColor;
                }

                // All three stocks must meet their costs. With 1 shard, 2 powder and 0 addMat only
                // the addMat label is marked and the button stays off.
                if (runeShardObj.GetComponent<ItemScript>().number >= 1 && powderObj.GetComponent<ItemScript>().number >= 2 && addMat.GetComponent<ItemScript>().number >= 1) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            
            // Level 1 needs 2 shards, 3 powder and 2 addMat.
            if (runeObj.GetComponent<runeScript>().runeLevel == 1) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_1_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 2 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 3 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 2 pcs. (" + addMat.GetComponent<ItemScript>().number + ")";
                }
                else {
                    runeShardText.text = "" + text_1 + " 2 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 3 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 2 шт. (" + addMat.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 2) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 3) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                // The addMat threshold at each level is the same number as the shard threshold.
                if (addMat.GetComponent<ItemScript>().number < 2) {
                    addMatText.color = notEnoughColor;
                }
                else {
                    addMatText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 2 && powderObj.GetComponent<ItemScript>().number >= 3 && addMat.GetComponent<ItemScript>().number >= 2) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            
            // Level 2 needs 3 shards, 4 powder and 3 addMat.
            if (runeObj.GetComponent<runeScript>().runeLevel == 2) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_2_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 3 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 4 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 3 pcs. (" + addMat.GetComponent<ItemScript>().number + ")";
                }
                else {
                    runeShardText.text = "" + text_1 + " 3 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 4 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 3 шт. (" + addMat.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 3) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 4) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                if (addMat.GetComponent<ItemScript>().number < 3) {
                    addMatText.color = notEnoughColor;
                }
                else {
                    addMatText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 3 && powderObj.GetComponent<ItemScript>().number >= 4 && addMat.GetComponent<ItemScript>().number >= 3) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            
            // Level 3 needs 4 shards, 5 powder and 4 addMat.
            if (runeObj.GetComponent<runeScript>().runeLevel == 3) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_3_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 4 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 5 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 4 pcs. (" + addMat.GetComponent<ItemScript>().number + ")";
                }
                else {
                    runeShardText.text = "" + text_1 + " 4 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 5 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 4 шт. (" + addMat.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 4) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 5) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                if (addMat.GetComponent<ItemScript>().number < 4) {
                    addMatText.color = notEnoughColor;
                }
                else {
                    addMatText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 4 && powderObj.GetComponent<ItemScript>().number >= 5 && addMat.GetComponent<ItemScript>().number >= 4) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            
            // Level 4 needs 5 shards, 6 powder and 5 addMat, the last cost before level 5.
            if (runeObj.GetComponent<runeScript>().runeLevel == 4) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_4_DmgCountText;

                if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian) {
                    runeShardText.text = "" + text_1 + " 5 pcs. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 6 pcs. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 5 pcs. (" + addMat.GetComponent<ItemScript>().number + ")";
                }
                else {
                    runeShardText.text = "" + text_1 + " 5 шт. (" + runeShardObj.GetComponent<ItemScript>().number + ")";
                    powderText.text = "" + text_2 + " 6 шт. (" + powderObj.GetComponent<ItemScript>().number + ")";
                    addMatText.text = "" + text_3 + " 5 шт. (" + addMat.GetComponent<ItemScript>().number + ")";
                }

                if (runeShardObj.GetComponent<ItemScript>().number < 5) {
                    runeShardText.color = notEnoughColor;
                }
                else {
                    runeShardText.color = defaultColor;
                }

                if (powderObj.GetComponent<ItemScript>().number < 6) {
                    powderText.color = notEnoughColor;
                }
                else {
                    powderText.color = defaultColor;
                }

                if (addMat.GetComponent<ItemScript>().number < 5) {
                    addMatText.color = notEnoughColor;
                }
                else {
                    addMatText.color = defaultColor;
                }

                if (runeShardObj.GetComponent<ItemScript>().number >= 5 && powderObj.GetComponent<ItemScript>().number >= 6 && addMat.GetComponent<ItemScript>().number >= 5) {
                    UpgButton.interactable = true;
                }
                else {
                    UpgButton.interactable = false;
                }
            }
            
            // At level 5 the unique panel also hides addMatText, leaving only the level and damage
            // text showing.
            if (runeObj.GetComponent<runeScript>().runeLevel == 5) {
                damageText.text = "" + runeObj.GetComponent<runeScript>().lvl_5_DmgCountText;
                requiredText.gameObject.SetActive(false);
                runeShardText.gameObject.SetActive(false);
                powderText.gameObject.SetActive(false);
                addMatText.gameObject.SetActive(false);
                UpgButton.interactable = false;
            }
        }
    }

}
