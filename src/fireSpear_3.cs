/*
 * Rains fireballs. Every spawnCycle during the first two seconds it drops two fireballs at random
 * horizontal offsets from its own position. Each fireball is turned −90 degrees on z so its right
 * axis points down. The spawner removes itself at 3.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class fireSpear_3 : MonoBehaviour
{
    public GameObject hero;
    public float damage;
    public int level;
    public GameObject fireball;
    public float spawnCycle;
    private float spawnTimer;
    private float allTimer;
    public AudioClip spawnSound;


    void Update()
    {
        allTimer += Time.deltaTime;
        spawnTimer += Time.deltaTime;

        if (spawnTimer >= spawnCycle && allTimer <= 2)
        {
            // Random.Range with integer bounds excludes the maximum, so each offset is a whole
            // number from −18 to 17; with the spawner at x 50, a fireball appears between x 32 and
            // 67. The two offsets are drawn separately and may be the same.
            GameObject thorn = Instantiate(fireball, new Vector2(transform.position.x + Random.Range(-18, 18), transform.position.y ), Quaternion.Euler(0, 0, -90), hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thorn2 = Instantiate(fireball, new Vector2(transform.position.x + Random.Range(-18, 18), transform.position.y ), Quaternion.Euler(0, 0, -90), hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);

            thorn.GetComponent<SpellDamage>().hero = hero;
            thorn2.GetComponent<SpellDamage>().hero = hero;

            thorn.GetComponent<SpellDamage>().SkillLevel = level;
            thorn2.GetComponent<SpellDamage>().SkillLevel = level;

            thorn.GetComponent<SpellDamage>().damage = damage;
            thorn2.GetComponent<SpellDamage>().damage = damage;

            hero.GetComponent<HeroController>().play(spawnSound);
            spawnTimer = 0;
        }
        if (allTimer >= 3.1)
        {
            Destroy(gameObject);
        }
    }
}
