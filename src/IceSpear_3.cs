/*
 * Drops a row of thorns from 16 units above the spawner, one each spawnCycle, and moves the
 * horizontal offset after each one so the row steps away from its start. It removes itself once
 * maxNumber thorns are out. The direction comes from the hero's RotateLeft flag, which is read
 * once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class IceSpear_3 : MonoBehaviour
{
    public GameObject hero;
    public float damage;
    public int level;
    public GameObject thorn;
    public float spawnCycle;
    private float spawnTimer;
    public int maxNumber;
    int number;
    public float plusRange;
    float xRange;
    public AudioClip spawnSound;
    bool left;


    void Start()
    {
       
        // Facing right, the row starts 20 units behind (x − 20) and steps forward by plusRange.
        // Facing left mirrors this, starting at +20 and stepping back.
        if (hero.GetComponent<HeroController>().RotateLeft == false)
        {
            xRange = -20;
        }
        else
        {
            xRange = 20;
            left = true;

        }
    }

    void Update()
    {
        spawnTimer += Time.deltaTime;

        if (spawnTimer >= spawnCycle && number <= maxNumber)
        {




            GameObject thorn1 = Instantiate(thorn, new Vector2(transform.position.x + xRange, transform.position.y + 16), transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);


            thorn1.GetComponent<SpellDamage>().hero = hero;
            thorn1.GetComponent<SpellDamage>().SkillLevel = level;
            thorn1.GetComponent<SpellDamage>().damage = damage;
            thorn1.GetComponent<SpellDamage>().speed = 63;
            thorn1.transform.localScale = new Vector3(5, 5, 5);

            if (left == false)
            {
                thorn1.transform.rotation = Quaternion.Euler(0, 0, -60);
                xRange += plusRange;
            }
            else
            {
                thorn1.transform.rotation = Quaternion.Euler(0, 180, -60);
                xRange -= plusRange;
            }


            number++;




            hero.GetComponent<HeroController>().play(spawnSound);
            spawnTimer = 0;

        }
        // This check runs after the spawn in the same frame. With maxNumber 3, thorns are made at
        // number 0, 1 and 2, and the object is destroyed when number reaches 3.
        if (number >= maxNumber)
        {
            Destroy(gameObject);
        }

    }
}
