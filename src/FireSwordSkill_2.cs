/*
 * A projectile that flies along its own right axis and, on touching ground, leaves a Bonefire
 * object carrying the hero, level and damage, then removes itself. hamL_2 performs the same burst
 * on demand, without a ground hit and without checking fireClone. Leaving a DestrMissiles trigger
 * removes the projectile with no burst.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireSwordSkill_2 : MonoBehaviour
{
    public float speed;
    public GameObject hero;
    public float damage;
    public int level;
    public GameObject Bonefire;
    public GameObject DestroyEffect;
    public AudioClip DestroySound;
    public bool hamLight_1;
    public bool fireClone;

    void FixedUpdate()
    {
        // Movement runs in FixedUpdate scaled by fixedDeltaTime, so speed is in units per second
        // along the facing; a 180-degree y rotation turns transform.right around and reverses the
        // flight.
        transform.position += transform.right * speed * Time.fixedDeltaTime;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // With fireClone set, ground contact is ignored, so such a projectile ends only through
        // the DestrMissiles exit or a call to hamL_2.
        if (col.tag == "Ground" && fireClone ==false)
        {
            if (DestroyEffect != null)
            {
                Instantiate(DestroyEffect, transform.position, transform.rotation);
            }
            
                GameObject fire = Instantiate(Bonefire, transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                fire.GetComponent<SpellDamage>().hero = hero;
                fire.GetComponent<SpellDamage>().SkillLevel = level;
                fire.GetComponent<SpellDamage>().damage = damage;
        
            hero.GetComponent<HeroController>().play(DestroySound);
            Destroy(gameObject);
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "DestrMissiles")
        {
            Destroy(gameObject);
        }
    }

    public void hamL_2()
    {
        if (DestroyEffect != null)
        {
            Instantiate(DestroyEffect, transform.position, transform.rotation);
        }

        GameObject fire = Instantiate(Bonefire, transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
        fire.GetComponent<SpellDamage>().hero = hero;
        fire.GetComponent<SpellDamage>().damage = damage;
        fire.GetComponent<SpellDamage>().SkillLevel = level;

        hero.GetComponent<HeroController>().play(DestroySound);
        Destroy(gameObject);

    }
}
