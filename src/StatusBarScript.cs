/*
 * Drives two hero status indicators: a debuff bar that floats above the hero and a buff panel.
 * Each activation method shows its object, refills the duration image to full, recolors background
 * and fill from inspector colors, and writes one label into both the floating text and an
 * item-screen text. The label is Russian when the system language is Russian, Ukrainian or
 * Belarusian and English otherwise. Start must run before Update, which reads HeroStats through
 * HS. Nothing here lowers fillAmount or hides the objects again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusBarScript : MonoBehaviour {
	/// <summary>
	/// HeroStats on the same GameObject, cached in Start; Update dereferences it whenever the bar
	/// is visible.
	/// </summary>
	private HeroStats HS;
	public GameObject barObject;
	public Image barDuration;
	public Text textObject;
	public Text textInItems;
	public GameObject buffObject;
	public Image buffDuration;
	public Text buffTextObject;
	public Text buffTextInItems;
	public Color damageColor;
	public Color damageColorDuration;
	public Color armorColor;
	public Color armorColorDuration;
	public Color iceColor;
	public Color iceColorDuration;
	public GameObject iceDestroyEffect;
	public Transform iceDestroySpawn;
	public Color poisonColor;
	public Color poisonColorDuration;
	public Color bleedingColor;
	public Color bleedingColorDuration;
	public Color flameColor;
	public Color flameColorDuration;
	public Color ImmunColor;
	public Color ImmunColorDuration;
	[Header("ЦВЕТА ЭФФЕКТОВ УРОНА")]
	public Color FireColor;
	public Color LightningColor;
	public Color BloodColor;
	public Color LaserColor;
	// Use this for initialization
	void Start () {
		HS = GetComponent<HeroStats>();
	}
	
	// Update is called once per frame
	void Update () {
		// The bar is repositioned only while visible, 6 units above the hero's center each frame;
		// a center at (10, 2) puts the bar at (10, 8).
		if(barObject.activeSelf){
			barObject.transform.position = new Vector2(HS.centerHero.position.x, HS.centerHero.position.y + 6);
		}
	}
	/// <summary>
	/// numb selects the buff: 1 uses the poison colors with a stamina label, 2 the damage colors
	/// with an attack/runes label, 3 the armor colors with an armor label. Any other value still
	/// shows the panel at full duration but keeps its previous colors and texts.
	/// </summary>
	public void buffSmnActive(int numb){
		buffObject.SetActive(true);
		buffDuration.fillAmount = 1;
		if(numb == 1){
			buffObject.GetComponent<Image>().color = poisonColor;
			buffDuration.color = poisonColorDuration;
		}
		if(numb == 2){
			buffObject.GetComponent<Image>().color = damageColor;
			buffDuration.color = damageColorDuration;
		}
		if(numb == 3){
			buffObject.GetComponent<Image>().color = armorColor;
			buffDuration.color = armorColorDuration;
		}
		
		// Any system language outside these three falls back to the English labels.
		if(Application.systemLanguage == SystemLanguage.Russian 
		|| Application.systemLanguage == SystemLanguage.Ukrainian 
		|| Application.systemLanguage == SystemLanguage.Belarusian)
		{
			if(numb == 1){buffTextObject.text = "Выносливость";
							buffTextInItems.text = "Выносливость";}
			if(numb == 2){buffTextObject.text = "Атака/Сила рун";
							buffTextInItems.text = "Атака/Сила рун";}
			if(numb == 3){buffTextObject.text = "Защита";
							buffTextInItems.text = "Защита";}
		}
		else
		{
			if(numb == 1){buffTextObject.text = "Stamina";
							buffTextInItems.text = "Stamina";}
			if(numb == 2){buffTextObject.text = "Damage/Runes";
							buffTextInItems.text = "Damage/Runes";}
			if(numb == 3){buffTextObject.text = "Armor";
							buffTextInItems.text = "Armor";}
		}
	}
	/// <summary>
	/// Resets only the item-screen buff label to a "none" text; the floating buff text and the
	/// panel's visibility stay as they are.
	/// </summary>
	public void BUFFTextInObj(){
		if(Application.systemLanguage == SystemLanguage.Russian 
		|| Application.systemLanguage == SystemLanguage.Ukrainian 
		|| Application.systemLanguage == SystemLanguage.Belarusian)
		{
			buffTextInItems.text = "Нету";
		}
		else
		{	
			buffTextInItems.text = "None";
		}
	}
	/// <summary>
	/// Shows the frozen status; the bar methods below repeat the same steps with their own colors
	/// and label, and because they all share barObject, each call overwrites whatever status was
	/// displayed before.
	/// </summary>
	public void iceBarActive(){
		barObject.SetActive(true);
		barDuration.fillAmount = 1;
		barObject.GetComponent<Image>().color = iceColor;
		barDuration.color = iceColorDuration;
		if(Application.systemLanguage == SystemLanguage.Russian 
		|| Application.systemLanguage == SystemLanguage.Ukrainian 
		|| Application.systemLanguage == SystemLanguage.Belarusian)
		{
			textObject.text = "Заморозка";
			textInItems.text = "Заморозка";
		}
		else
		{
			textObject.text = "Frozen";
			textInItems.text = "Frozen";
		}
	}
	public void poisonBarActive(){
		barObject.SetActive(true);
		barDuration.fillAmount = 1;
		barObject.GetComponent<Image>().color = poisonColor;
		barDuration.color = poisonColorDuration;
		if(Application.systemLanguage == SystemLanguage.Russian 
		|| Application.systemLanguage == SystemLanguage.Ukrainian 
		|| Application.systemLanguage == SystemLanguage.Belarusian)
		{
			textObject.text = "Яд";
			textInItems.text = "Яд";
		}
		else
		{
			textObject.text = "Poison";
			textInItems.text = "Poison";
		}
	}
	public void bleedBarActive(){
		barObject.SetActive(true);
		barDuration.fillAmount = 1;
		barObject.GetComponent<Image>().color = bleedingColor;
		barDuration.color = bleedingColorDuration;
		if(Application.systemLanguage == SystemLanguage.Russian 
		|| Application.systemLanguage == SystemLanguage.Ukrainian 
		|| Application.systemLanguage == SystemLanguage.Belarusian)
		{
			textObject.text = "Кровотечение";
			textInItems.text = "Кровотечение";
		}
		else
		{
			textObject.text = "Bleeding";
			textInItems.text = "Bleeding";
		}
	}
	public void burningBarActive(){
		barObject.SetActive(true);
		barDuration.fillAmount = 1;
		barObject.GetComponent<Image>().color = flameColor;
		barDuration.color = flameColorDuration;
		if(Application.systemLanguage == SystemLanguage.Russian 
		|| Application.systemLanguage == SystemLanguage.Ukrainian 
		|| Application.systemLanguage == SystemLanguage.Belarusian)
		{
			textObject.text = "Горение";
			textInItems.text = "Горение";
		}
		else
		{
			textObject.text = "Burning";
			textInItems.text = "Burning";
		}
	}
	/// <summary>
	/// Immunity reuses the same bar, so it replaces whichever debuff label was showing.
	/// </summary>
	public void ImmunBarActive(){
		barObject.SetActive(true);
		barDuration.fillAmount = 1;
		barObject.GetComponent<Image>().color = ImmunColor;
		barDuration.color = ImmunColorDuration;
		if(Application.systemLanguage == SystemLanguage.Russian 
		|| Application.systemLanguage == SystemLanguage.Ukrainian 
		|| Application.systemLanguage == SystemLanguage.Belarusian)
		{
			textObject.text = "Иммунитет";
			textInItems.text = "Иммунитет";
		}
		else
		{
			textObject.text = "Immunity";
			textInItems.text = "Immunity";
		}
	}
}
