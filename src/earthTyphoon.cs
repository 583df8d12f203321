/*
 * Every spawnCycle during its first four seconds, throws out five thorns in random directions, one
 * in each fifth of the circle, so every burst surrounds the object. Each thorn gets the hero,
 * level and damage, and a sound plays through the hero's controller. The object destroys itself at
 * 5.2 seconds; nothing in this class moves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class earthTyphoon : MonoBehaviour
{
    public GameObject hero;
    public float damage;
    public int level;
    public GameObject earthThorn;
    public float spawnCycle;
    private float spawnTimer;
    private float allTimer;
    public AudioClip spawnSound;


    void Update()
    {
        allTimer += Time.deltaTime;
        spawnTimer += Time.deltaTime;

        if (spawnTimer>= spawnCycle && allTimer<=4)
        {
            // All five thorns start at the emitter's position and rotation and are only turned
            // afterwards.
            GameObject thorn = Instantiate(earthThorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thorn2 = Instantiate(earthThorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thorn3 = Instantiate(earthThorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thorn4 = Instantiate(earthThorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thorn5 = Instantiate(earthThorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);

            // The sectors are about 72 degrees wide, with half-degree gaps between them. The first
            // call uses integer bounds, so it returns whole degrees from 0 through 71. The others
            // return any float in their range, for example 100.3 in the second sector.
            thorn.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 72));
            thorn2.transform.rotation = Quaternion.Euler(0, 0, Random.Range(72.5f, 144));

            thorn3.transform.rotation = Quaternion.Euler(0, 0, Random.Range(144.5f, 216));
            thorn4.transform.rotation = Quaternion.Euler(0, 0, Random.Range(216.5f, 288));
            thorn5.transform.rotation = Quaternion.Euler(0, 0, Random.Range(288.5f, 360));


            thorn.GetComponent<SpellDamage>().hero = hero;
            thorn2.GetComponent<SpellDamage>().hero = hero;
            thorn3.GetComponent<SpellDamage>().hero = hero;
            thorn4.GetComponent<SpellDamage>().hero = hero;
            thorn5.GetComponent<SpellDamage>().hero = hero;

            thorn.GetComponent<SpellDamage>().SkillLevel = level;
            thorn2.GetComponent<SpellDamage>().SkillLevel = level;
            thorn3.GetComponent<SpellDamage>().SkillLevel = level;
            thorn4.GetComponent<SpellDamage>().SkillLevel = level;
            thorn5.GetComponent<SpellDamage>().SkillLevel = level;

            thorn.GetComponent<SpellDamage>().damage = damage;
            thorn2.GetComponent<SpellDamage>().damage = damage;
            thorn3.GetComponent<SpellDamage>().damage = damage;
            thorn4.GetComponent<SpellDamage>().damage = damage;
            thorn5.GetComponent<SpellDamage>().damage = damage;

            hero.GetComponent<HeroController>().play(spawnSound);
            spawnTimer = 0;
        }
        // Between 4 and 5.2 seconds the object stays alive but spawns nothing.
        if (allTimer>=5.2)
        {
            Destroy(gameObject);
        }
    }
}
