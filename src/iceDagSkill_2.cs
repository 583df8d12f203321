/*
 * On touching a Ground-tagged collider, it places an iceTrap at its own position with the hero,
 * level and damage, plays instSound through the hero's controller and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class iceDagSkill_2 : MonoBehaviour
{
    public GameObject iceTrap;
    public float damage;
    public int level;
    public GameObject hero;
    public AudioClip instSound;


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            GameObject trap = Instantiate(iceTrap, transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            trap.GetComponent<SpellDamage>().damage = damage;
            trap.GetComponent<SpellDamage>().hero = hero;
            trap.GetComponent<SpellDamage>().SkillLevel = level;
            hero.GetComponent<HeroController>().play(instSound);
            Destroy(gameObject);
        }
    }
}
