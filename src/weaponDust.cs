/*
 * Spawns a dust effect and sound when the hero's weapon hitbox hits ground during part of an
 * attack, and with level 5+ hammer runes may also cast extra spells. Update enables the
 * BoxCollider2D only while attackAnim lies in [startActive, endActive] and clears cd once
 * attackAnim drops below min. OnTriggerStay2D then fires at most once per swing while attack is
 * set and attackAnim is in [min, max]. Rune checks use slot 1 when HeroStats.isEquip_1 is true and
 * slot 2 otherwise.
 */
using UnityEngine;

public class weaponDust : MonoBehaviour {
	public GameObject hero, weapDust;
	public Transform spawnPos;
	/// <summary>
	/// size sets both x and y scale of the spawned dust, 3 by default.
	/// </summary>
	public float min, max, startActive, endActive, size = 3;
	public AudioClip sound;
	/// <summary>
	/// Once-per-swing latch: set after a ground hit and cleared only when attackAnim falls below
	/// min.
	/// </summary>
	bool cd;
	void Update(){
		// With min 0.3, attackAnim going 0.5 and then 0.1 resets cd at 0.1, letting the next swing
		// raise dust again.
		if(hero.GetComponent<HeroController>().attackAnim < min){cd = false;}
		if(hero.GetComponent<HeroController>().attackAnim >= startActive && hero.GetComponent<HeroController>().attackAnim <= endActive)
		{GetComponent<BoxCollider2D>().enabled = true;}
		else{GetComponent<BoxCollider2D>().enabled = false;}
	}
	void OnTriggerStay2D(Collider2D col){
		// Both ranges must overlap: the collider exists only in startActive to endActive and
		// attackAnim must also lie in min to max; with 0.2 to 0.6 and 0.4 to 0.8 only 0.4 to 0.6
		// counts.
		if(col.tag == "Ground" && !cd && hero.GetComponent<HeroController>().attack 
		&& hero.GetComponent<HeroController>().attackAnim >= min && hero.GetComponent<HeroController>().attackAnim <= max){
			GameObject dust = Instantiate(weapDust, spawnPos.position, Quaternion.identity);
			dust.transform.localScale = new Vector2(size, size);
			hero.GetComponent<HeroController>().play(sound);
			if(hero.GetComponent<HeroStats>().isEquip_1){
				// The two hammer checks run independently, but since equipName is compared against
				// two different names at most one fires per hit.
				if(hero.GetComponent<HeroStats>().Weapon_1 != null && hero.GetComponent<HeroStats>().Runes_1 != null && hero.GetComponent<HeroStats>().Runes_1.GetComponent<Equipment>().equipName == "hammerRune_2" && hero.GetComponent<HeroStats>().Runes_1.GetComponent<runeScript>().runeLevel >= 5)
				{
					// Random.Range(1, 101) yields 1 to 100, so Skill_5_Chance acts as a
					// percentage; 25 triggers on rolls 1 to 25 and 0 never triggers.
					int ch = Random.Range(1, 101);
					if(ch <= hero.GetComponent<HeroStats>().Runes_1.GetComponent<runeScript>().Skill_5_Chance){
						// The ice spell is parented under the parent of Obj_1 in the room clone
						// that TransRoom stores on HeroStats.nextRoomObjects.
						GameObject dmgObj = Instantiate(hero.GetComponent<HeroMagic>().hamIce_5, transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
						dmgObj.GetComponent<LinkToObjects>().Obj_1.GetComponent<SpellDamage>().hero = hero;
						dmgObj.GetComponent<LinkToObjects>().Obj_1.GetComponent<SpellDamage>().SkillLevel = 3;
						// Damage is the hero's runes stat times the rune's Skill_5_Damage; runes
						// 10 and Skill_5_Damage 2.5 give 25. The SpellDamage sits on the spawned
						// object's Obj_1, not its root, and SkillLevel is fixed at 3.
						dmgObj.GetComponent<LinkToObjects>().Obj_1.GetComponent<SpellDamage>().damage = hero.GetComponent<HeroStats>().runes * hero.GetComponent<HeroStats>().Runes_1.GetComponent<runeScript>().Skill_5_Damage;
						dmgObj.GetComponent<playSoundEvent>().hero = hero;
						
					}
				}
				if(hero.GetComponent<HeroStats>().Weapon_1 != null && hero.GetComponent<HeroStats>().Runes_1 != null && hero.GetComponent<HeroStats>().Runes_1.GetComponent<Equipment>().equipName == "hammerRune_3" && hero.GetComponent<HeroStats>().Runes_1.GetComponent<runeScript>().runeLevel >= 5)
				{
					int ch = Random.Range(1, 101);
					if(ch <= hero.GetComponent<HeroStats>().Runes_1.GetComponent<runeScript>().Skill_5_Chance){
						// Two lightning copies spawn at the same point, one unrotated and one
						// turned 180 on Y; SpellDamage moves along transform.right, so they fly in
						// opposite directions with equal damage.
						GameObject dmgObjRight = Instantiate(hero.GetComponent<HeroMagic>().hamLight_5, transform.position, Quaternion.Euler(0,0,0), hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
						GameObject dmgObjLeft = Instantiate(hero.GetComponent<HeroMagic>().hamLight_5, transform.position, Quaternion.Euler(0,180,0), hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
						dmgObjRight.GetComponent<SpellDamage>().hero = hero;
						dmgObjLeft.GetComponent<SpellDamage>().hero = hero;
						dmgObjRight.GetComponent<SpellDamage>().damage = hero.GetComponent<HeroStats>().runes * hero.GetComponent<HeroStats>().Runes_1.GetComponent<runeScript>().Skill_5_Damage;
						dmgObjLeft.GetComponent<SpellDamage>().damage = hero.GetComponent<HeroStats>().runes * hero.GetComponent<HeroStats>().Runes_1.GetComponent<runeScript>().Skill_5_Damage;
						hero.GetComponent<HeroController>().play(hero.GetComponent<HeroMagic>().hamLightCast_5);
					}
				}
			}
			else{
				// Mirrors the slot 1 checks exactly but reads Weapon_2 and Runes_2.
				if(hero.GetComponent<HeroStats>().Weapon_2 != null && hero.GetComponent<HeroStats>().Runes_2 != null && hero.GetComponent<HeroStats>().Runes_2.GetComponent<Equipment>().equipName == "hammerRune_2" && hero.GetComponent<HeroStats>().Runes_2.GetComponent<runeScript>().runeLevel >= 5)
				{
					int ch = Random.Range(1, 101);
					if(ch <= hero.GetComponent<HeroStats>().Runes_2.GetComponent<runeScript>().Skill_5_Chance){
						GameObject dmgObj = Instantiate(hero.GetComponent<HeroMagic>().hamIce_5, transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
						dmgObj.GetComponent<LinkToObjects>().Obj_1.GetComponent<SpellDamage>().hero = hero;
						dmgObj.GetComponent<LinkToObjects>().Obj_1.GetComponent<SpellDamage>().SkillLevel = 3;
						dmgObj.GetComponent<LinkToObjects>().Obj_1.GetComponent<SpellDamage>().damage = hero.GetComponent<HeroStats>().runes * hero.GetComponent<HeroStats>().Runes_2.GetComponent<runeScript>().Skill_5_Damage;
						dmgObj.GetComponent<playSoundEvent>().hero = hero;
						
					}
				}
				if(hero.GetComponent<HeroStats>().Weapon_2 != null && hero.GetComponent<HeroStats>().Runes_2 != null && hero.GetComponent<HeroStats>().Runes_2.GetComponent<Equipment>().equipName == "hammerRune_3" && hero.GetComponent<HeroStats>().Runes_2.GetComponent<runeScript>().runeLevel >= 5)
				{
					int ch = Random.Range(1, 101);
					if(ch <= hero.GetComponent<HeroStats>().Runes_2.GetComponent<runeScript>().Skill_5_Chance){
						GameObject dmgObjRight = Instantiate(hero.GetComponent<HeroMagic>().hamLight_5, transform.position, Quaternion.Euler(0,0,0), hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
						GameObject dmgObjLeft = Instantiate(hero.GetComponent<HeroMagic>().hamLight_5, transform.position, Quaternion.Euler(0,180,0), hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
						dmgObjRight.GetComponent<SpellDamage>().hero = hero;
						dmgObjLeft.GetComponent<SpellDamage>().hero = hero;
						dmgObjRight.GetComponent<SpellDamage>().damage = hero.GetComponent<HeroStats>().runes * hero.GetComponent<HeroStats>().Runes_2.GetComponent<runeScript>().Skill_5_Damage;
						dmgObjLeft.GetComponent<SpellDamage>().damage = hero.GetComponent<HeroStats>().runes * hero.GetComponent<HeroStats>().Runes_2.GetComponent<runeScript>().Skill_5_Damage;
						hero.GetComponent<HeroController>().play(hero.GetComponent<HeroMagic>().hamLightCast_5);
					}
				}
			}
			// cd is set after every dust spawn, whether or not a rune spell fired, so further
			// ground contact in the same swing does nothing.
			cd = true;
		}
	}
}
