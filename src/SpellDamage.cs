/*
 * Moves a projectile along its local right axis every physics step and removes it when it touches
 * ground or leaves a missile-clearing zone. destr spawns the optional effect, plays DestroySound
 * through the hero's HeroController when a hero is set, flags destroyed and then destroys the
 * object. weaponDust fills in hero, damage and SkillLevel right after spawning.
 */
using UnityEngine;

public class SpellDamage : MonoBehaviour {
	public enum DamageType{ Pure, Fire, Ice, Lightning, Poison, Earth, Blood, Laser, kickDown}
	public float speed;
	public GameObject hero;
	public float damage;
	public bool damagePosition;
	public bool SpearIce_1;
	public DamageType damageType;
	public enum MissileType{none, destroy, onlyGround, onlyEnemy}
	public MissileType type;
	public int SkillLevel;
	public GameObject DestroyEffect;
	public AudioClip DestroySound;
	public AudioClip DamageSound;
	public bool destrMissile;
	public bool destroyed;
	/// <summary>
	/// Distance scales with fixedDeltaTime, so speed is in units per second; an object rotated 180
	/// on Y has right flipped and travels the other way.
	/// </summary>
	void FixedUpdate() {transform.position += transform.right * speed * Time.fixedDeltaTime;}
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "Ground"){
			// Only destroy and onlyGround react to ground; none and onlyEnemy pass through it.
			if(type == MissileType.destroy || type == MissileType.onlyGround){destr();}
		}
	}
	void OnTriggerExit2D(Collider2D col){
		if(col.tag == "DestrMissiles" && destrMissile){Destroy(gameObject);}
	}
	public void destr(){
		if(DestroyEffect != null){Instantiate(DestroyEffect, transform.position, transform.rotation);}	
		if(hero != null){
			hero.GetComponent<HeroController>().play(DestroySound);
		}
		destroyed = true;
		Destroy(gameObject);
	}
}
