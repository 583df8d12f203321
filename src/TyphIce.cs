/*
 * A moving emitter that travels along its right axis and, every spawnCycle, fires a fan of six
 * thorns: three to the right and three mirrored to the left. Each thorn is set to onlyEnemy, given
 * speed 45 and handed the hero, level and damage. Volleys stop after seven (numb 0 through 6), and
 * the emitter destroys itself after three seconds of total life, whichever limit comes first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TyphIce : MonoBehaviour
{
    public GameObject hero;
    public float damage;
    public float speed;
    public int level;
    public GameObject thorn;
    public float spawnCycle;
    private float spawnTimer;
    private float allTimer;
    public AudioClip spawnSound;
    private int numb;

    void Update()
    {
        allTimer += Time.deltaTime;
        spawnTimer += Time.deltaTime;

        // With spawnCycle 0.5, about five or six volleys fire before the three-second limit, so
        // numb never reaches its cap. With spawnCycle 0.2, all seven volleys fire by about 1.4 s
        // and only the lifetime remains.
        if (spawnTimer >= spawnCycle && numb<=6)
        {
            // All six thorns start at the emitter's own position and rotation; they are moved and
            // turned further down.
            GameObject thornR = Instantiate(thorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thornRU = Instantiate(thorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thornRD = Instantiate(thorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thornL = Instantiate(thorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thornLU = Instantiate(thorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            GameObject thornLD = Instantiate(thorn, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);



            thornR.GetComponent<SpellDamage>().hero = hero;
            thornRU.GetComponent<SpellDamage>().hero = hero;
            thornRD.GetComponent<SpellDamage>().hero = hero;
            thornL.GetComponent<SpellDamage>().hero = hero;
            thornLU.GetComponent<SpellDamage>().hero = hero;
            thornLD.GetComponent<SpellDamage>().hero = hero;

            thornR.GetComponent<SpellDamage>().SkillLevel = level;
            thornRU.GetComponent<SpellDamage>().SkillLevel = level;
            thornRD.GetComponent<SpellDamage>().SkillLevel = level;
            thornL.GetComponent<SpellDamage>().SkillLevel = level;
            thornLU.GetComponent<SpellDamage>().SkillLevel = level;
            thornLD.GetComponent<SpellDamage>().SkillLevel = level;

            // Every thorn is marked onlyEnemy. This is the only place in these files that sets the
            // SpellDamage type.
            thornR.GetComponent<SpellDamage>().type = SpellDamage.MissileType.onlyEnemy;
            thornRU.GetComponent<SpellDamage>().type = SpellDamage.MissileType.onlyEnemy;
            thornRD.GetComponent<SpellDamage>().type = SpellDamage.MissileType.onlyEnemy;
            thornL.GetComponent<SpellDamage>().type = SpellDamage.MissileType.onlyEnemy;
            thornLU.GetComponent<SpellDamage>().type = SpellDamage.MissileType.onlyEnemy;
            thornLD.GetComponent<SpellDamage>().type = SpellDamage.MissileType.onlyEnemy;

            // A fixed speed of 45 replaces whatever value the thorn prefab carries. The emitter's
            // own speed field only moves the emitter.
            thornR.GetComponent<SpellDamage>().speed = 45;
            thornRU.GetComponent<SpellDamage>().speed = 45;
            thornRD.GetComponent<SpellDamage>().speed = 45;
            thornL.GetComponent<SpellDamage>().speed = 45;
            thornLU.GetComponent<SpellDamage>().speed = 45;
            thornLD.GetComponent<SpellDamage>().speed = 45;

            thornR.GetComponent<SpellDamage>().damage = damage;
            thornRU.GetComponent<SpellDamage>().damage = damage;
            thornRD.GetComponent<SpellDamage>().damage = damage;
            thornL.GetComponent<SpellDamage>().damage = damage;
            thornLU.GetComponent<SpellDamage>().damage = damage;
            thornLD.GetComponent<SpellDamage>().damage = damage;

            // Right thorns sit 1 unit ahead and left ones 1 unit behind, with the upper and lower
            // thorns 1.5 units above and below. An emitter at (10, 4) places them at (11, 4), (11,
            // 5.5), (11, 2.5), (9, 4), (9, 5.5) and (9, 2.5).
            thornR.transform.position = new Vector2( transform.position.x + 1, transform.position.y );
            thornRU.transform.position = new Vector2(transform.position.x + 1, transform.position.y +1.5f);
            thornRD.transform.position = new Vector2(transform.position.x + 1, transform.position.y - 1.5f);


            thornL.transform.position = new Vector2(transform.position.x - 1, transform.position.y);
            thornLU.transform.position = new Vector2(transform.position.x - 1, transform.position.y + 1.5f);
            thornLD.transform.position = new Vector2(transform.position.x - 1, transform.position.y - 1.5f);

            // Z angles of 0, +11 and −11 degrees spread each side into a narrow fan. The
            // 180-degree y turn on the left three flips their right axis so it points left.
            thornR.transform.rotation = Quaternion.Euler(0, 0, 0);
            thornRU.transform.rotation = Quaternion.Euler(0, 0, 11);
            thornRD.transform.rotation = Quaternion.Euler(0, 0, -11);

            thornL.transform.rotation = Quaternion.Euler(0, 180, 0);
            thornLU.transform.rotation = Quaternion.Euler(0, 180, 11);
            thornLD.transform.rotation = Quaternion.Euler(0, 180, -11);




            hero.GetComponent<HeroController>().play(spawnSound);
            spawnTimer = 0;
            numb++;
        }
        if (allTimer >= 3)
        {
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        transform.position += transform.right * speed * Time.fixedDeltaTime;
    }
}
