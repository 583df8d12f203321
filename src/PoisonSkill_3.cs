/*
 * A one-shot burst that does all its work in Start. It creates an Explosion at each of the four
 * ball positions, gives each one the hero and damage, plays expSound through the hero's controller
 * and destroys itself. The balls are only read for their positions, so they must already be placed
 * when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoisonSkill_3 : MonoBehaviour
{
    public GameObject ball_1;
    public GameObject ball_2;
    public GameObject ball_3;
    public GameObject ball_4;
    public GameObject Explosion;
    public float damage;
    public GameObject hero;
    public AudioClip expSound;

    void Start()
    {
        // Each explosion is parented under the parent of Obj_1, reached through the hero's
        // nextRoomObjects link. This is the same spawn parent the other spell objects in these
        // files use.
        GameObject expl = Instantiate(Explosion, ball_1.transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
        GameObject expl2 = Instantiate(Explosion, ball_2.transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
        GameObject expl3 = Instantiate(Explosion, ball_3.transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
        GameObject expl4 = Instantiate(Explosion, ball_4.transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);

        expl.GetComponent<SpellDamage>().hero = hero;
        expl2.GetComponent<SpellDamage>().hero = hero;
        expl3.GetComponent<SpellDamage>().hero = hero;
        expl4.GetComponent<SpellDamage>().hero = hero;


        // These explosions get only hero and damage; unlike most spawns here, no SkillLevel is set
        // on them.
        expl.GetComponent<SpellDamage>().damage = damage;
        expl2.GetComponent<SpellDamage>().damage = damage;
        expl3.GetComponent<SpellDamage>().damage = damage;
        expl4.GetComponent<SpellDamage>().damage = damage;
        
        hero.GetComponent<HeroController>().play(expSound);
        Destroy(gameObject);

    }





}
