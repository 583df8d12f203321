/*
 * Every spawnCycle during its first two seconds, fires a thorn from its own x at a random vertical
 * offset, using its own rotation. It destroys itself at three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class spearIce_2 : MonoBehaviour
{
    public GameObject hero;
    public float damage;
    public int level;
    public GameObject thorn;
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
            // Integer bounds make the offset a whole number from −9 to 8, excluding 9; at y 20, a
            // thorn appears between 11 and 28.
            GameObject thorn1 = Instantiate(thorn, new Vector2(transform.position.x , transform.position.y + Random.Range(-9, 9)), transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
             
            thorn1.GetComponent<SpellDamage>().hero = hero;
            thorn1.GetComponent<SpellDamage>().SkillLevel = level;
            thorn1.GetComponent<SpellDamage>().damage = damage;
         
            hero.GetComponent<HeroController>().play(spawnSound);
            spawnTimer = 0;
        }
        if (allTimer >= 3)
        {
            Destroy(gameObject);
        }
    }
}
