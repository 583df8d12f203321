using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A moving emitter that travels along its right axis and, every spawnCycle during its first four
/// seconds, fires one fireball, switching its facing each time. It destroys itself at 5.2 seconds.
/// </summary>
public class FireTyphoon : MonoBehaviour
{
    public GameObject hero;
    public float damage;
    public float speed;
    public int level;
    public GameObject fireball;
    public float spawnCycle;
    private float spawnTimer;
    private float allTimer;
    public AudioClip spawnSound;
    bool faceRight;

    void Update()
    {
        allTimer += Time.deltaTime;
        spawnTimer += Time.deltaTime;

        if (spawnTimer>= spawnCycle && allTimer<=4)
        {
            GameObject thorn = Instantiate(fireball, transform.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
         
            // faceRight starts false, so the first fireball is turned 180 degrees on y, the second
            // is not, and so on. The random z tilt is applied on top of either facing.
            if (faceRight == true)
            {
                thorn.transform.rotation = Quaternion.Euler(0, 0, Random.Range(15, -15));
            }
            else { thorn.transform.rotation = Quaternion.Euler(0, 180, Random.Range(15, -15)); }



            thorn.GetComponent<SpellDamage>().hero = hero;
            thorn.GetComponent<SpellDamage>().SkillLevel = level;
       
            thorn.GetComponent<SpellDamage>().damage = damage;
        
     

            hero.GetComponent<HeroController>().play(spawnSound);
            spawnTimer = 0;
            faceRight = !faceRight;
        }
        if (allTimer >= 5.2)
        {
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        transform.position += transform.right * speed * Time.fixedDeltaTime;
    }

}
