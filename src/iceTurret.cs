/*
 * Every cycleSpawn seconds while its life is at most three seconds, fires a pair of missiles from
 * its right and left spawn points, each aimed like its spawn point. It destroys itself at 3.5
 * seconds; this class does not move it.
 */
using UnityEngine;
using UnityEngine.UI;

public class iceTurret : MonoBehaviour
{
    public GameObject hero;
    public float damage;
    public int level;
    public GameObject missile;
    public Transform SpawnRight;
    public Transform SpawnLeft;
    public float cycleSpawn;
    float cycleTimer;
    float lifeTimer;
    public AudioClip spawnSound;

    void Update()
    {
        cycleTimer += Time.deltaTime;
        if (cycleTimer >= cycleSpawn && lifeTimer<=3)
        {
            GameObject trap1 = Instantiate(missile, SpawnRight.position, SpawnRight.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject trap2 = Instantiate(missile, SpawnLeft.position, SpawnLeft.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);

            trap1.GetComponent<SpellDamage>().hero = hero;
            trap2.GetComponent<SpellDamage>().hero = hero;
            trap1.GetComponent<SpellDamage>().SkillLevel = level;
            trap2.GetComponent<SpellDamage>().SkillLevel = level;
            trap1.GetComponent<SpellDamage>().damage = damage;
            trap2.GetComponent<SpellDamage>().damage = damage;
            hero.GetComponent<HeroController>().play(spawnSound);
            cycleTimer = 0;


        }
        // lifeTimer advances after the fire check, so each frame's check uses the previous frame's
        // life. Nothing spawns in the last half second before destruction.
        lifeTimer += Time.deltaTime;
        if (lifeTimer >= 3.5)
        {
            Destroy(gameObject);
        }
    }

}
