/*
 * A moving emitter that flies along its right axis and, every spawnCycle, drops a thorn pointed
 * down (−90 on z) from its current position, up to maxNumber thorns. It destroys itself after two
 * seconds unless noDestr is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class iceDagSkill_1 : MonoBehaviour
{
    public float damage;
    public GameObject hero;
    public float speed;
    public int level;
    public GameObject thorn;
    public float spawnCycle;
    private float spawnTimer;
    int number;
    public int maxNumber;
    float lifeTimer;
    public AudioClip spawnSound;
    public bool noDestr;


    void Update()
    {
        spawnTimer += Time.deltaTime;
        // The test is strictly less-than: maxNumber 4 yields thorns at number 0 to 3, four in all.
        // After that the object keeps flying without spawning until its lifetime ends.
        if (spawnTimer >= spawnCycle && number < maxNumber)
        {
            GameObject thor = Instantiate(thorn, transform.position, Quaternion.Euler(0, 0, -90), hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);

            thor.GetComponent<SpellDamage>().damage = damage;
            thor.GetComponent<SpellDamage>().hero = hero;
            thor.GetComponent<SpellDamage>().SkillLevel = level;
            hero.GetComponent<HeroController>().play(spawnSound);
            spawnTimer = 0;
            number++;
        }
        
            lifeTimer += Time.deltaTime;
        if (lifeTimer >= 2 && noDestr==false)
        {
            Destroy(gameObject);
        }

    }
    void FixedUpdate()
    {
        transform.position += transform.right * speed * Time.fixedDeltaTime;
    }
}
