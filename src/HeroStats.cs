/*
 * Keeps the hero's numbers (level and experience, health, stamina, damage, rune power, armor and
 * magic armor, play time and kills) and mirrors each change into UI sliders and texts. Awake
 * restores the saved base values from PlayerPrefs, Start caches the HeroController and
 * StatusBarScript the rest relies on, and saveStats writes the base values back. Each stat is kept
 * as a base (Main), a temporary bonus (Plus) and, for both armors, a penalty (Minus), and the *Upd
 * methods rebuild the total from these parts, so callers pass deltas rather than totals. Update
 * drives the timers: the stamina regeneration wait and refill, buff and debuff bars, half-second
 * damage ticks, timed rune skills, the heartbeat and the play clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroStats : MonoBehaviour {
    public Transform centerHero;

    /// <summary>
    /// Experience fills toward maxExp; each level-up adds 2 to expPoint, and Increase spends those
    /// points one at a time on one of six stats.
    /// </summary>
    [Header("УРОВЕНЬ/ОПЫТ")]
    public int level;
    public Text levelCounterInGame;
    public Text levelCounterInMenu;
    public Text levelUpText;
    public float exp;
    public float maxExp;
    public Image ExpCounterInGame;
    public Text ExpCounterInMenu;
    public int expPoint;
    public Text expPointTextInMenu;
    /// <summary>
    /// Increase and giveExp index elements 0 to 5, so this array needs at least six buttons.
    /// </summary>
    public Button[] upButtons;

    public GameObject Level_2_Help;
    /// <summary>
    /// Set by giveExp on reaching level 2 when Level_2_Help is assigned; Update then opens the help
    /// one second later.
    /// </summary>
    private bool lvl_2_hlp;
    private float lvl_2_hlp_Timer;

    /// <summary>
    /// After maxHpUpd, maxHealth equals MainHealth + PlusHealth; only MainHealth is saved, so
    /// PlusHealth starts from its Inspector value on each load.
    /// </summary>
    [Header("ЗДОРОВЬЕ/ВЫНОСЛИВОСТЬ")]
    public float health;
    public float maxHealth;
    public float MainHealth;
    public float PlusHealth;
    public Slider healthSlider;
    public Text healthText;
    public Text healthTextInMenu;
    public Text healthTextInItems;
    public GameObject redScreen;
    private float heartTimer;
    public AudioClip heartBeat;

    public float stamina;
    public float maxStamina;
    public float MainStamina;
    public float PlusStamina;
    public Slider staminaSlider;
    public Text staminaText;
    public Text staminaTextInMenu;
    /// <summary>
    /// Regeneration state: stmRes means a wait is running, stmResTimer counts it, and stmRestoring
    /// means the refill has begun. staminaChange with stopRestore resets all three.
    /// </summary>
    private bool stmRes;
    private float stmResTimer;
    private bool stmRestoring;

    [Header("ХАРАКТЕРИСТИКИ")]
    public float damage;
    public float MainDamage;
    public float PlusDamage;
    public Text damageText;
    public float runes;
    public float MainRunes;
    public float PlusRunes;
    public Text runesText;
    /// <summary>
    /// Percent of incoming damage that still gets through: 100 at zero armor, falling as armor
    /// grows. armorUpd keeps it in step with armor, and bleeding ticks are scaled by it.
    /// </summary>
    public float armorResistance;
    public float armor;
    public float MainArmor;
    public float PlusArmor;
    public float MinusArmor;
    public Text armorText;
    /// <summary>
    /// Magic counterpart of armorResistance, kept by magUpd; poison and burning ticks are scaled by
    /// it.
    /// </summary>
    public float magResistance;
    public float mag;
    public float MainMag;
    public float PlusMag;
    public float MinusMag;
    public Text magText;

    public int seconds;
    public int minutes;
    public int hours;
    private float time;
    public Text timeTextInMenu;
    public int kills;
    public Text killsTextInMenu;

    /// <summary>
    /// At most one of buff, buffArm and buffSmn is on, because Buff clears the current one first.
    /// buff_1 and buff_2 keep the applied amounts so BuffOff can take back exactly the same values.
    /// </summary>
    [Header("БАФФЫ/ДЕБАФФЫ")]
    public bool buff;
    public bool buffArm;
    public bool buffSmn;
    private float buffTime;
    public float buff_1;
    public float buff_2;

    /// <summary>
    /// Only one of poison, bleeding and burning is on at a time, because debuff calls DebuffOff
    /// before setting a new one.
    /// </summary>
    public bool poison;
    public bool bleeding;
    public GameObject bleedingEffect;
    public bool burning;
    public GameObject burnEffect;
    public float burningMinus;

    /// <summary>
    /// While set, debuff ignores new debuffs, and debuffTime and the debuff bar time the immunity
    /// itself.
    /// </summary>
    public bool Immunity;
    public float debuffTime;
    /// <summary>
    /// Counts toward the next half-second damage tick.
    /// </summary>
    private float debTimer;
    public float debDamage;

    public float percentBloodPunch = 2;
    public float percentBloodSpell = 8;

    public bool bloodSpeed;
    private float bloodSpeedTimer;
    private float startSpeed;
    private float bloodSpeedDuration;

    /// <summary>
    /// While on, staminaChange leaves stamina unchanged and Update skips regeneration.
    /// </summary>
    public bool stmnFrz;
    private float stmnFrzTimer;
    private float stmnFrzDuration;

    /// <summary>
    /// While on, the debuff ticks in Update deal no damage.
    /// </summary>
    public bool astral;
    private float astralTimer;
    private float astralDuration;

    [Header("СНАРЯЖЕНИЕ")]
    public GameObject openWeapon_1;
    public GameObject openWeapon_2;
    public GameObject openRune_1;
    public GameObject openRune_2;
    public GameObject openHelmet_1;
    public GameObject openHelmet_2;
    public GameObject openArmor_1;
    public GameObject openArmor_2;
    public GameObject openBoots_1;
    public GameObject openBoots_2;
    public GameObject openItem;

    /// <summary>
    /// isEquip_1 picks which rune slot, Runes_1 or Runes_2, the timed rune skills read their
    /// duration from.
    /// </summary>
    public bool equip_1_chose = true;
    public bool isEquip_1 = true;

    [Header("СЛОТЫ СНАРЯЖЕНИЯ_1")] public GameObject Weapon_1;
    public GameObject Runes_1;
    public GameObject Helmet_1;
    public GameObject Armor_1;
    public GameObject Boots_1;

    [Header("СЛОТЫ СНАРЯЖЕНИЯ_2")] public GameObject Weapon_2;
    public GameObject Runes_2;
    public GameObject Helmet_2;
    public GameObject Armor_2;
    public GameObject Boots_2;

    [Header("ОБЪЕКТЫ")]
    public GameObject canvas;
    public GameObject nextRoomObjects;
    public GameObject OpenItems;
    public GameObject openEnemy;
    public GameObject openUpgRunes;
    public GameObject openCreateRunes;
    public bool strongRunes;
    public GameObject dmgEffect;
    private HeroController HC;
    private StatusBarScript BAR;
    public GameObject[] astralObjects;

    /// <summary>
    /// Loading in Awake puts the saved values in place before any Start runs.
    /// </summary>
    private void Awake()
    {
        loadStats();
    }

    void Start () {
        // Cached here for Update and the buff, debuff and rune-skill methods.
        HC = GetComponent<HeroController>();
        BAR = GetComponent<StatusBarScript>();
        canvas.GetComponent<CanvScript>().equipmentScripts.SetActive(true);
        canvas.GetComponent<CanvScript>().itemScripts.SetActive(true);

        if (PlayerPrefs.GetInt("IsEquip") == 1) canvas.GetComponent<CanvScript>().switchEquip(false);

        // Any value stored under StrongRunes turns the flag on; only the key's presence is
        // checked.
        if (PlayerPrefs.HasKey("StrongRunes")) strongRunes = true;

        // Base speed for BLOODSPEED. It is read once here, and BLOODSPEEDOFF writes it back into
        // HC.speed.
        startSpeed = HC.speed;
    }

	void Update () {
        //ТАЙМЕР ДЛЯ ПОДСКАЗКИ
        if(lvl_2_hlp)
        {
            // After one second the help panel opens, sneaking is cancelled, menus close and canvas
            // time(0) is called. The flag is then cleared so this happens once.
            lvl_2_hlp_Timer += Time.deltaTime;
            if(lvl_2_hlp_Timer >= 1)
            {
                Level_2_Help.SetActive(true);
                GetComponent<HeroController>().cancelMoveSneak();
                canvas.GetComponent<CanvScript>().offMenus();
                canvas.GetComponent<CanvScript>().time(0);
                GetComponent<HeroController>().play(GetComponent<HeroController>().helpSound);
                lvl_2_hlp = false;
            }
        }
        //-----------------ТАЙМЕР ВОССТАНОВЛЕНИЯ ВЫНОСЛИВОСТИ------------------------
        if (stmRes && !HC.roll && !HC.kickDown && !HC.highJump && !HC.UseMagic) { 
            // During an attack the wait runs only once attackAnim is above 1; with no attack it
            // runs at once. The wait is 0.55 s, or 0.7 s with stamina empty, and the summon buff
            // divides it by buff_1, e.g. buff_1 = 2 gives 0.275 s.
            if (HC.attack && HC.attackAnim > 1)
            {
                float stmrt = 0.55f;
                if (stamina <= 0) { stmrt = 0.7f; } //ТАЙМЕР, ПРИ ПОЛНОМ РАСХОДЕ ВЫНОСЛИВОСТИ

                stmResTimer += Time.deltaTime;
                if (!buffSmn)
                {
                    if (stmResTimer >= stmrt) { stmRestoring = true; stmResTimer = 0; stmRes = false; }
                }
                else
                {
                    if (stmResTimer >= stmrt / buff_1) { stmRestoring = true; stmResTimer = 0; stmRes = false; }
                }
            }
            if (!HC.attack)
            {
                float stmrt = 0.55f;
                if (stamina <= 0) { stmrt = 0.7f; } //ТАЙМЕР, ПРИ ПОЛНОМ РАСХОДЕ ВЫНОСЛИВОСТИ

                stmResTimer += Time.deltaTime;
                if (!buffSmn)
                {
                    if (stmResTimer >= stmrt) { stmRestoring = true; stmResTimer = 0; stmRes = false; }
                }
                else
                {
                    if (stmResTimer >= stmrt / buff_1) { stmRestoring = true; stmResTimer = 0; stmRes = false; }
                }
            }
        }
        //-----------------ВОССТАНОВЛЕНИЕ ВЫНОСЛИВОСТИ------------------------------
        if (stmRestoring && stamina < maxStamina && !HC.attack && !HC.UseMagic && !stmnFrz) {
            if (!buffSmn) { staminaChange((maxStamina / 1.25f + 0.06f) * Time.deltaTime, false, 0); }
            else {
                staminaChange((maxStamina / 1.25f + 0.06f) * Time.deltaTime * buff_1, false, 0);
            }
        }

        //-------------------------------------------------ВРЕМЕННЫЕ СТАТЫ------------------------------------------------
        if (buff || buffSmn || buffArm)
        {
            // The fill drops by 1/buffTime per second, so a full bar empties after buffTime
            // seconds, and BuffOff then removes the bonuses.
            BAR.buffDuration.fillAmount -= Time.deltaTime / buffTime;
            if (BAR.buffDuration.fillAmount <= 0)
            {
                BuffOff();
            }
        }
        if (poison || bleeding || burning || Immunity)
        {
            // One bar times poison, bleeding, burning and the immunity after a cure. When it
            // empties, immunity ends and any debuff is cleared.
            BAR.barDuration.fillAmount -= Time.deltaTime / debuffTime;
            if (BAR.barDuration.fillAmount <= 0)
            {
                Immunity = false;
                DebuffOff(false);
            }
            //ТАЙМЕР УРОНА ОТ ДЕБАФФА
            debTimer+= Time.deltaTime;
            if (debTimer >= 0.5)
            {
                if (poison && !astral)
                {
                    float POISONdmg = debDamage / 100 * magResistance;
                    healthChange(-POISONdmg);
                    Text POISONTEXTTYPE = Instantiate(HC.PoisonText, centerHero.position, Quaternion.identity, HC.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    POISONTEXTTYPE.text = "-" + Mathf.RoundToInt(POISONdmg);
                    HC.play(HC.CyclePoison);
                }
                if (bleeding && !astral)
                {
                    float BLEEDINGdmg = debDamage / 100 * armorResistance;
                    healthChange(-BLEEDINGdmg);
                    Text BLEEDINGTEXTTYPE = Instantiate(HC.DamageText, centerHero.position, Quaternion.identity, HC.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    BLEEDINGTEXTTYPE.text = "-" + Mathf.RoundToInt(BLEEDINGdmg);
                    instBlood(0.5f);
                    HC.play(HC.CycleBleeding);
                }
                if (burning && !astral)
                {
                    float BURNINGdmg = debDamage / 100 * magResistance;
                    healthChange(-BURNINGdmg);
                    Text BURNINGTEXTTYPE = Instantiate(HC.BurningText, centerHero.position, Quaternion.identity, HC.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                    BURNINGTEXTTYPE.text = "-" + Mathf.RoundToInt(BURNINGdmg);
                    HC.play(HC.CycleBurning);
                }
                // Ticks can push health below zero, so death is checked once per tick. The Dead
                // flag keeps dead() from being called twice.
                if (health <= 0 && !HC.Dead) { HC.dead(0); }

                debTimer = 0;
            }
        }
        //-------------------------------ХОД КРОВИ И ХОЛОДОМ-------------------------------
        if (bloodSpeed)
        {
            // Each timed rune effect counts up to the duration read from the equipped rune when it
            // started, then calls its off method.
            bloodSpeedTimer += Time.deltaTime;
            if (bloodSpeedTimer >= bloodSpeedDuration)
                BLOODSPEEDOFF();
        }
        if (stmnFrz)
        {
            stmnFrzTimer += Time.deltaTime;
            if (stmnFrzTimer >= stmnFrzDuration)
                STAMINAFREEZEOFF();
        }
        if (astral)
        {
            astralTimer += Time.deltaTime;
            if (astralTimer >= astralDuration)
                ASTRALOFF();
        }

        //ТАЙМЕР СЕРДЦЕБИЕНИЯ
        if (redScreen.activeSelf) {
            heartTimer += Time.deltaTime;
            if (heartTimer >= 0.75) {
                HC.play(heartBeat);
                heartTimer = 0;
            }
        }

        //ТАЙМЕР В ИГРОВОМ ВРЕМЕНИ
        time += Time.deltaTime;
        if (time >= 1)
        {
            seconds += 1;
            time = 0;
        }
        if (seconds >= 60)
        {
            minutes += 1;
            seconds = 0;
        }
        if (minutes >= 60)
        {
            hours += 1;
            minutes = 0;
        }
    }

    //-------------------------------ПОЛУЧЕНИЕ ОПЫТА---------------------------------
    public void giveExp(float e)
    {
        // Experience that exactly fills the bar sets exp to 0; any overshoot is kept. Each level
        // raises maxExp by 100 + 12 × the new level (maxExp 100 at level 1 → 2 becomes 224) and
        // grants 2 points. giveExp(0) is also used only to redraw the level UI.
        exp += e;
        bool lvlUp = false;
        if (exp == maxExp) { exp = 0; lvlUp = true; }
        if (exp > maxExp) { exp -= maxExp; lvlUp = true; }

        if (lvlUp)
        {
            level += 1;
            maxExp = maxExp + 100 + level * 12;
            expPoint += 2;
            // Automatic growth per level: +3 health, +2 stamina, +1 damage, +0.5 runes, and +0.75
            // to both armors. All of it goes into the Main parts, so it is saved.
            maxHpUpd(3, 0);
            maxStmUpd(2, 0);
            damageUpd(1, 0);
            runesUpd(0.5f, 0);
            armorUpd(0.75f, 0, 0);
            magUpd(0.75f, 0, 0);
            // The level-up text and sound play only on the last level of a chain, once the
            // remainder is below the new maxExp.
            if (exp < maxExp)
            {
                Instantiate(levelUpText, centerHero.position, Quaternion.identity, HC.worldCanvas.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                GetComponent<HeroController>().play(GetComponent<HeroController>().levelUp);
            }
            if (level == 2 && Level_2_Help != null) lvl_2_hlp = true;
        }
        levelCounterInGame.text = "" + level;
        levelCounterInMenu.text = "" + level;
        expPointTextInMenu.text = "" + expPoint;
        ExpCounterInGame.fillAmount = exp / maxExp;
        ExpCounterInMenu.text = "" + Mathf.RoundToInt(exp) + "/" + Mathf.RoundToInt(maxExp);
        // The six stat buttons are enabled exactly when there are points to spend.
        if (expPoint > 0) 
        {
            upButtons[0].interactable = true; 
            upButtons[1].interactable = true; 
            upButtons[2].interactable = true; 
            upButtons[3].interactable = true; 
            upButtons[4].interactable = true; 
            upButtons[5].interactable = true; 
        }
        if (expPoint <= 0)
        {
            upButtons[0].interactable = false;
            upButtons[1].interactable = false;
            upButtons[2].interactable = false;
            upButtons[3].interactable = false;
            upButtons[4].interactable = false;
            upButtons[5].interactable = false;
        }

        // Handles several levels at once. With maxExp 100 and exp 0, giving 400 leaves 300 at
        // level 2 (maxExp 224), and this call takes level 3 with 76 left and maxExp 360.
        if (exp >= maxExp) giveExp(0);
    }

    //-------------------------------ИЗМЕНЕНИЕ ЗДОРОВЬЯ --------------------------------
    public void healthChange(float change)
    {
        // Applies a signed change and redraws the slider and texts. Only the upper end is clamped:
        // health can stay below zero while 0 is shown, so callers can test health <= 0 for death.
        health += change;
        if (health >= 0f && health <= maxHealth)
        {
            healthSlider.maxValue = maxHealth;
            healthSlider.value = health;
            healthText.text = "" + Mathf.RoundToInt(health) + "/" + Mathf.RoundToInt(maxHealth);
        }
        if (health < 0f)
        {
            healthSlider.maxValue = maxHealth;
            healthSlider.value = 0;
            healthText.text = "" + 0 + "/" + Mathf.RoundToInt(maxHealth);
        }
        if (health > maxHealth)
        {
            health = maxHealth;
            healthSlider.maxValue = maxHealth;
            healthSlider.value = maxHealth;
            healthText.text = "" + Mathf.RoundToInt(health) + "/" + Mathf.RoundToInt(maxHealth);
        }
        //ВКЛЮЧАЕТ ХРОМАКЕЙ Y
        float percentHp = health * 100 / maxHealth;
        if (percentHp <= 20 || bleeding)
        {
            GetComponent<Animator>().SetFloat("Speed", 1);
        }
        else
        {
            GetComponent<Animator>().SetFloat("Speed", 0);
        }
        //ВКЛЮЧАЕТ КРАСНЫЙ ЭКРАН
        if (percentHp <= 20)
            redScreen.SetActive(true);
        else { redScreen.SetActive(false); }

        healthTextInMenu.text = "" + Mathf.RoundToInt(health) + "/" + Mathf.RoundToInt(maxHealth);
        healthTextInItems.text = "" + Mathf.RoundToInt(health) + "/" + Mathf.RoundToInt(maxHealth);
    }

    //-------------------------------ИЗМЕНЕНИЕ ВЫНОСЛИВОСТИ--------------------------------
    public void staminaChange(float change, bool stopRestore, float plusTime)
    {
        // While stamina is frozen the change is ignored, and a value below zero is raised to 0.1
        // rather than 0.
        if(!stmnFrz) stamina += change;
        staminaSlider.maxValue = maxStamina;
        staminaSlider.value = stamina;
        if (stamina >= 0f && stamina <= maxStamina)
        {
            staminaSlider.maxValue = maxStamina;
            staminaSlider.value = stamina;
        }
        if (stamina < 0f)
        {
            if (!stmnFrz)
            {
                stamina = 0;
                staminaSlider.maxValue = maxStamina;
                staminaSlider.value = 0;
            } 
            else
            {
                stamina = 0.1f;
                staminaSlider.maxValue = maxStamina;
                staminaSlider.value = 0.1f;
            }
        }
        if (stamina > maxStamina)
        {
            stamina = maxStamina;
            staminaSlider.maxValue = maxStamina;
            staminaSlider.value = maxStamina;
        }

        // Both texts show maxStamina, not the current stamina.
        staminaText.text = "" + Mathf.RoundToInt(maxStamina);
        staminaTextInMenu.text = "" + Mathf.RoundToInt(maxStamina);
        // This restarts the regeneration wait in Update. plusTime pre-fills the timer, so a larger
        // value shortens the wait: 0.3 leaves 0.25 of the usual 0.55 s.
        if (stopRestore) {
            stmRestoring = false;
            stmResTimer = plusTime;
            stmRes = true;
        }
    }

    //-----------------ОБНОВЛЕНИЕ ЗДОРОВЬЯ------------------------------------
    public void maxHpUpd(float mainHP, float plusHP) 
    {
        // Raises the base and bonus, rebuilds maxHealth, and gives the same amount to current
        // health, so +8 maximum also heals 8. healthChange(0) then clamps and redraws.
        MainHealth += mainHP;
        PlusHealth += plusHP;
        maxHealth = MainHealth + PlusHealth;
        health += mainHP+plusHP;
        healthChange(0);
    }

    //-----------------ОБНОВЛЕНИЕ ВЫНОСЛИВОСТИ------------------------------------
    public void maxStmUpd(float mainSTM, float plusSTM)
    {
        // Same pattern as maxHpUpd: the added maximum is also given to current stamina, then
        // staminaChange(0, …) clamps and redraws without touching regeneration.
        MainStamina += mainSTM;
        PlusStamina += plusSTM;
        maxStamina = MainStamina + PlusStamina;
        stamina += mainSTM + plusSTM;
        staminaChange(0, false, 0);
    }

    //-----------------ОБНОВЛЕНИЕ УРОНА------------------------------------
    public void damageUpd(float mainDmg, float plusDmg)
    {
        // The total is rebuilt from its parts, so a call with zeros only redraws the text.
        MainDamage += mainDmg;
        PlusDamage += plusDmg;
        damage = MainDamage + PlusDamage;
        damageText.text = "" + Mathf.RoundToInt(damage);
    }

    //-----------------ОБНОВЛЕНИЕ РЕСУРСА РУНЫ------------------------------------
    public void runesUpd(float mainRun, float plusRun)
    {
        MainRunes += mainRun;
        PlusRunes += plusRun;
        runes = MainRunes + PlusRunes;
        runesText.text = "" + Mathf.RoundToInt(runes);
    }

    //-----------------ОБНОВЛЕНИЕ БРОНИ------------------------------------
    public void armorUpd(float mainArm, float plusArm, float minArm)
    {
        // Total is base plus bonus minus penalty, floored at 0. armorResistance = 100 −
        // 100·0.009a/(1+0.009a): a = 100 gives 0.9/1.9 ≈ 47.4% blocked, so 52.6 passes and the
        // text reads "100(47%)". The blocked share nears 100% but never reaches it.
        MainArmor += mainArm;
        PlusArmor += plusArm;
        MinusArmor += minArm;
        armor = MainArmor + PlusArmor - MinusArmor;
        if (armor < 0) { armor = 0; }
        armorResistance = ((100 - (0.009f * armor / (1 + (0.009f * armor))
            * 100)));
        armorText.text = "" + Mathf.RoundToInt(armor) + "(" + Mathf.RoundToInt(100 - armorResistance) + "%)";
    }

    //-----------------ОБНОВЛЕНИЕ МАГ БРОНИ------------------------------------
    public void magUpd(float mainMag, float plusMag, float minMag)
    {
        // Same curve as armorUpd, feeding magResistance.
        MainMag += mainMag;
        PlusMag += plusMag;
        MinusMag += minMag;
        mag = MainMag + PlusMag - MinusMag;
        if (mag < 0) { mag = 0; }
        magResistance = ((100 - (0.009f * mag / (1 + (0.009f * mag))
            * 100)));
        magText.text = "" + Mathf.RoundToInt(mag) + "(" + Mathf.RoundToInt(100 - magResistance) + "%)";
    }

    //-------------------------------УВЕЛИЧЕНИЯ ХАРАКТЕРИСТИК ИГРОКА---------------------------------
    public void Increase(int stat)
    {
        // Stats 1 to 6 give +8 health, +10 stamina, +2.5 damage, +1 rune, +5 armor or +5 magic
        // armor, each for one point. Other numbers change nothing but still refresh the buttons.
        // expPoint is not checked here; the buttons below turn off at zero points.
        if (stat == 1) 
        { 
            maxHpUpd(8, 0); 
            expPoint--;
        }
        if (stat == 2) 
        { 
            maxStmUpd(10, 0); 
            expPoint--; 
        }
        if (stat == 3) 
        { 
            damageUpd(2.5f, 0); 
            expPoint--; 
        }
        if (stat == 4) 
        { 
            runesUpd(1, 0); 
            expPoint--; 
        }
        if (stat == 5) 
        { 
            armorUpd(5, 0, 0); 
            expPoint--; 
        }
        if (stat == 6) 
        { 
            magUpd(5, 0, 0); 
            expPoint--; 
        }

        expPointTextInMenu.text = "" + expPoint;
        if (expPoint > 0)
        {
            upButtons[0].interactable = true;
            upButtons[1].interactable = true;
            upButtons[2].interactable = true;
            upButtons[3].interactable = true;
            upButtons[4].interactable = true;
            upButtons[5].interactable = true;
        }
        if (expPoint <= 0)
        {
            upButtons[0].interactable = false;
            upButtons[1].interactable = false;
            upButtons[2].interactable = false;
            upButtons[3].interactable = false;
            upButtons[4].interactable = false;
            upButtons[5].interactable = false;
        }
    }

    //---------------ОБНОВЛЕЕНИЕ ОКНА ВРЕМЕНИ_СЧЕТЧИКА УБИТЫХ ВРАГОВ-------------------------
    public void updateMenu()
    {
        // Each part is padded to two digits, e.g. 1 h 5 min 9 s shows "01 : 05 : 09".
        string secondsText;
        if (seconds <= 9) secondsText = "0" + seconds;
        else secondsText = "" + seconds;

        string minutesText;
        if (minutes <= 9) minutesText = "0" + minutes;
        else minutesText = "" + minutes;

        string hoursText;
        if (hours <= 9) hoursText = "0" + hours;
        else hoursText = "" + hours;

        timeTextInMenu.text = hoursText + " : " + minutesText + " : " + secondsText;
        killsTextInMenu.text = "" + kills;
    }

    //-------------------------------БАФФЫ---------------------------------
    public void Buff(int buffNumber, float b1, float b2, float TIME)
    {
        // Each buff calls BuffOff first, so a new buff replaces the current one. Buff 1 only sets
        // the multiplier buff_1 used by stamina regeneration; 2 adds b1 to the damage bonus and b2
        // to the rune bonus; 3 adds b1 to both armor bonuses.
        if (buffNumber == 1)
        {
            BuffOff();
            BAR.buffSmnActive(1);
            buff_1 = b1;
            buffTime = TIME;
            buffSmn = true;
        }
        if (buffNumber == 2)
        {
            BuffOff();
            BAR.buffSmnActive(2);
            buff_1 = b1;
            buff_2 = b2;
            damageUpd(0, b1);
            runesUpd(0, b2);
            buffTime = TIME;
            buff = true;
        }
        if (buffNumber == 3)
        {
            BuffOff();
            BAR.buffSmnActive(3);
            buff_1 = b1;
            armorUpd(0, b1, 0);
            magUpd(0, b1, 0);
            buffTime = TIME;
            buffArm = true;
        }
    }

    //-------------------------------OTMEHA БАФФОВ---------------------------------
    public void BuffOff()
    {
        // Takes the stored amounts back out of the Plus parts, so buff_1 and buff_2 must still
        // hold what Buff applied. With no buff on, it only hides the buff bar and updates its
        // text.
        if (buffSmn)
        {
            buffTime = 0;
            buff_1 = 0;
            buffSmn = false;
        }
        if (buff)
        {
            damageUpd(0, -buff_1);
            runesUpd(0, -buff_2);
            buffTime = 0;
            buff_1 = 0;
            buff_2 = 0;
            buff = false;
        }
        if (buffArm)
        {
            armorUpd(0, -buff_1, 0);
            magUpd(0, -buff_1, 0);
            buffTime = 0;
            buff_1 = 0;
            buffArm = false;
        }
        BAR.buffObject.SetActive(false);
        BAR.BUFFTextInObj();
    }

    //-------------------------------ДЕБАФФЫ---------------------------------
    public void debuff(int debuffNumber, float TIME, float DAMAGE) {
        // Ignored entirely while Immunity is on. Codes are 2 poison, 3 bleeding and 4 burning;
        // each clears the previous debuff, then stores the duration and per-tick damage. Bleeding
        // also spawns blood at size 1.75, and burning adds burningMinus to both armor penalties
        // for as long as it lasts.
        if (!Immunity)
        {
            if (debuffNumber == 2)
            {
                DebuffOff(false);
                BAR.poisonBarActive();
                debuffTime = TIME;
                debDamage = DAMAGE;
                poison = true;
            }
            if (debuffNumber == 3)
            {
                DebuffOff(false);
                BAR.bleedBarActive();
                bleedingEffect.SetActive(true);
                GetComponent<Animator>().SetFloat("Speed", 1);
                debuffTime = TIME;
                debDamage = DAMAGE;
                bleeding = true;
                instBlood(1.75f);
                HC.play(HC.Bleeding);
            }
            if (debuffNumber == 4)
            {
                DebuffOff(false);
                burnEffect.SetActive(true);
                BAR.burningBarActive();
                armorUpd(0, 0, burningMinus);
                magUpd(0, 0, burningMinus);
                debuffTime = TIME;
                debDamage = DAMAGE;
                burning = true;
            }
        }
    }

    //-------------------------------ОТМЕНА ДЕБАФФОВ---------------------------------
    public void DebuffOff(bool withImmun)
    {
        // This always calls HC.IceDestroy and clears poison. Ending bleeding recomputes the
        // Animator float from current health, so it stays at 1 at 20% or below.
        HC.IceDestroy();
        poison = false;
        if (bleeding)
        {
            bleeding = false;
            //ОТМЕНА ХРОМАКЕЙ Y
            float percentHp = health * 100 / maxHealth;
            if (percentHp <= 20)
            {
                GetComponent<Animator>().SetFloat("Speed", 1);
            }
            else
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
            }
        }
        if (burning)
        {
            burnEffect.SetActive(false);
            // The penalties are set to zero rather than reduced by burningMinus, so anything else
            // held in MinusArmor or MinusMag is cleared as well.
            MinusArmor = 0;
            MinusMag = 0;
            armorUpd(0, 0, 0);
            magUpd(0, 0, 0); 
            burning = false;
        }
        // withImmun starts a 35-second immunity on the same bar. Otherwise the bar hides and the
        // status text is reset, in Russian for Russian, Ukrainian or Belarusian system languages.
        if (withImmun) { Immunity = true; debuffTime = 35; BAR.ImmunBarActive(); }
        else
        {
            BAR.barObject.SetActive(false);
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian) BAR.textInItems.text = "Норма";
            else BAR.textInItems.text = "Normal";
        }
    }

    //Для ледяного щита
    public void iceDestrText()
    {
        // Leaves the status text unchanged while immunity is running.
        if (!Immunity)
        {
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian) BAR.textInItems.text = "Норма";
            else BAR.textInItems.text = "Normal";
        }
    }

    //-------------------------------СОХРАНЕНИЕ СТАТОВ---------------------------------
    public void saveStats()
    {
        // Only the Main parts are stored; the Plus bonuses and current health and stamina are not,
        // and loadStats refills health and stamina to their maximum. StrongRunes is written only
        // once unlocked and is never removed here.
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetFloat("maxExp", maxExp);
        PlayerPrefs.SetFloat("exp", exp);
        PlayerPrefs.SetInt("expPoint", expPoint);
        PlayerPrefs.SetFloat("MainHealth", MainHealth);
        PlayerPrefs.SetFloat("MainStamina", MainStamina);
        PlayerPrefs.SetFloat("MainDamage", MainDamage);
        PlayerPrefs.SetFloat("MainRunes", MainRunes);
        PlayerPrefs.SetFloat("MainArmor", MainArmor);
        PlayerPrefs.SetFloat("MainMag", MainMag);
        PlayerPrefs.SetInt("seconds", seconds);
        PlayerPrefs.SetInt("minutes", minutes);
        PlayerPrefs.SetInt("hours", hours);
        PlayerPrefs.SetInt("kills", kills);
        if (strongRunes) PlayerPrefs.SetInt("StrongRunes", 1);
    }
    //Время
    public void saveTime()
    {
        // Writes only the clock, without the other stats.
        PlayerPrefs.SetInt("seconds", seconds);
        PlayerPrefs.SetInt("minutes", minutes);
        PlayerPrefs.SetInt("hours", hours);
    }

    //-------------------------------ЗАГРУЗКА СТАТОВ---------------------------------
    void loadStats()
    {
        // Each key is read only if present, so without a save the Inspector values stay.
        // giveExp(0) then redraws the level UI and settles any stored exp at or above maxExp.
        if (PlayerPrefs.HasKey("level")) level = PlayerPrefs.GetInt("level");
        if (PlayerPrefs.HasKey("maxExp")) maxExp = PlayerPrefs.GetFloat("maxExp");
        if (PlayerPrefs.HasKey("exp")) exp = PlayerPrefs.GetFloat("exp");
        if (PlayerPrefs.HasKey("expPoint")) expPoint = PlayerPrefs.GetInt("expPoint");
        giveExp(0);

        if (PlayerPrefs.HasKey("MainHealth")) MainHealth = PlayerPrefs.GetFloat("MainHealth");
        // Rebuilds maxHealth from the loaded base before filling health to it.
        maxHpUpd(0, 0);
        health = maxHealth;
        healthChange(0);

        if (PlayerPrefs.HasKey("MainStamina")) MainStamina = PlayerPrefs.GetFloat("MainStamina");
        maxStmUpd(0, 0);
        stamina = maxStamina;
        staminaChange(0, false, 0);

        if (PlayerPrefs.HasKey("MainDamage")) MainDamage = PlayerPrefs.GetFloat("MainDamage");
        damageUpd(0, 0);

        if (PlayerPrefs.HasKey("MainRunes")) MainRunes = PlayerPrefs.GetFloat("MainRunes");
        runesUpd(0, 0);

        if (PlayerPrefs.HasKey("MainArmor")) MainArmor = PlayerPrefs.GetFloat("MainArmor");
        armorUpd(0, 0, 0);

        if (PlayerPrefs.HasKey("MainMag")) MainMag = PlayerPrefs.GetFloat("MainMag");
        magUpd(0, 0, 0);

        if (PlayerPrefs.HasKey("seconds")) seconds = PlayerPrefs.GetInt("seconds");
        if (PlayerPrefs.HasKey("minutes")) minutes = PlayerPrefs.GetInt("minutes");
        if (PlayerPrefs.HasKey("hours")) hours = PlayerPrefs.GetInt("hours");
        if (PlayerPrefs.HasKey("kills")) kills = PlayerPrefs.GetInt("kills");
    }

    //-------------------------------КРОВОТЕЧЕНИЕ САМО ПО СЕБЕ-------------------
    public void instBlood(float siz) {
        // Spawns an unparented copy of the bleeding effect at the hero's center, scaled by siz on
        // x and y with z set to 0.
        GameObject inst = Instantiate(bleedingEffect, centerHero.position, Quaternion.identity);
        inst.transform.localScale = new Vector3(siz, siz, 0);
    }

    //-------------------------------HEROCONTROLLER КОРОТКИЙ МЕТОД---------------------------------
    public void play(AudioClip clip)
    {
        // A one-shot on the canvas AudioSource, so overlapping clips play together.
        canvas.GetComponent<AudioSource>().PlayOneShot(clip);
    }

    //------------------------------- ТИП СНАРЯЖЕНИЯ ---------------------------------
    public void equipNumberChose(bool numb) { equip_1_chose = numb; }

    //-------------------------------КРОВАВЫЕ РУНЫ ИЗ ЦЕНТРЫ---------------------------------
    public void strongRunesOpen() { strongRunes = true; }

    //-------------------------------УСКОРЕНИЕ КРОВИ---------------------------------
    public void BLOODSPEED() {
        // Calling again while active restarts the timer and rereads the duration. Speed is set
        // from startSpeed, not multiplied again, so it stays at 1.75 × startSpeed.
        bloodSpeed = true;
        bloodSpeedTimer = 0;
        if(isEquip_1)
            bloodSpeedDuration = Runes_1.GetComponent<runeScript>().Skill_5_Duration;
        else bloodSpeedDuration = Runes_2.GetComponent<runeScript>().Skill_5_Duration;

        HC.speed = startSpeed * 1.75f;
    }
    public void BLOODSPEEDOFF() {
        bloodSpeed = false;
        bloodSpeedTimer = 0;
        HC.speed = startSpeed;
    }

    //-------------------------------СБИВАНИЕ БЕГА ЛЕДЯНОЙ РУНОЙ---------------------------------
    public void STAMINAFREEZE() {
        // Ignored while already frozen, so the running timer is not restarted.
        if(!stmnFrz)
        {
            stmnFrz = true;
            stmnFrzTimer = 0;
            if (isEquip_1)
                stmnFrzDuration = Runes_1.GetComponent<runeScript>().Skill_5_Duration;
            else stmnFrzDuration = Runes_2.GetComponent<runeScript>().Skill_5_Duration;

            // Shows the freeze overlay and tints the stamina fill with the freeze color.
            canvas.GetComponent<CanvScript>().staminaFreeze.SetActive(true);
            canvas.GetComponent<CanvScript>().staminaFill.GetComponent<Image>().color = canvas.GetComponent<CanvScript>().staminaFreezeColor;
            HC.play(HC.iceDeb);
        }
    }
    public void STAMINAFREEZEOFF() {
        stmnFrz = false;
        stmnFrzTimer = 0;
        canvas.GetComponent<CanvScript>().staminaFreeze.SetActive(false);
        canvas.GetComponent<CanvScript>().staminaFill.GetComponent<Image>().color = canvas.GetComponent<CanvScript>().staminaFreezeColorStart;
        // Restarts regeneration with the timer at 0.3, so the refill begins 0.25 s later, or 0.4 s
        // if stamina is empty.
        stmRestoring = false;
        stmResTimer = 0.3f;
        stmRes = true;
    }

    //-------------------------------АСТРАЛЬНАЯ ФОРМА РУНЫ ВОДЫ---------------------------------
    public void ASTRAL()
    {
        // Repeat calls while astral is active are ignored.
        if(!astral)
        {
            astral = true;
            astralTimer = 0;
            if (isEquip_1)
                astralDuration = Runes_1.GetComponent<runeScript>().Skill_5_Duration;
            else astralDuration = Runes_2.GetComponent<runeScript>().Skill_5_Duration;

            // Enables indices 0 to 14, so astralObjects needs at least fifteen entries.
            astralObjects[0].SetActive(true);
            astralObjects[1].SetActive(true);
            astralObjects[2].SetActive(true);
            astralObjects[3].SetActive(true);
            astralObjects[4].SetActive(true);
            astralObjects[5].SetActive(true);
            astralObjects[6].SetActive(true);
            astralObjects[7].SetActive(true);
            astralObjects[8].SetActive(true);
            astralObjects[9].SetActive(true);
            astralObjects[10].SetActive(true);
            astralObjects[11].SetActive(true);
            astralObjects[12].SetActive(true);
            astralObjects[13].SetActive(true);
            astralObjects[14].SetActive(true);
            HC.play(HC.astralSound);
        }
    }
    public void ASTRALOFF()
    {
        // Disables the same fifteen objects; Update calls this once the duration has passed.
        astral = false;
        astralTimer = 0;
        astralObjects[0].SetActive(false);
        astralObjects[1].SetActive(false);
        astralObjects[2].SetActive(false);
        astralObjects[3].SetActive(false);
        astralObjects[4].SetActive(false);
        astralObjects[5].SetActive(false);
        astralObjects[6].SetActive(false);
        astralObjects[7].SetActive(false);
        astralObjects[8].SetActive(false);
        astralObjects[9].SetActive(false);
        astralObjects[10].SetActive(false);
        astralObjects[11].SetActive(false);
        astralObjects[12].SetActive(false);
        astralObjects[13].SetActive(false);
        astralObjects[14].SetActive(false);
    }
}
