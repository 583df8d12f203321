/*
 * Keeps one target at a time. While none is held, any layer-8 object staying in its trigger
 * becomes the target, and the snake turns toward it. Update releases a target whose EnemyStats
 * health is zero or below. spawnMissile fires a missile from missileSpawn in the snake's current
 * facing.
 */
using UnityEngine;
using UnityEngine.UI;

public class poisonSnake : MonoBehaviour
{
    public GameObject hero;
    public GameObject enemy;
    public GameObject missile;
    public float damage;
    public Transform missileSpawn;
    public AudioClip spawnSound;
    public bool dead;

    void Update()
    {
            if (enemy != null && enemy.GetComponent<EnemyStats>().health <= 0)
        {
            enemy = null;
        }

        
    }


    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.layer == 8 && enemy == null)
        {
            enemy = col.gameObject;
            rot();
        }
    }


    public void spawnMissile()
    {
        GameObject ball = Instantiate(missile, missileSpawn.position, transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
        // The missile's hero and the sound both come from playSoundEvent.hero rather than the hero
        // field, so both must be set, as iceTurMissile does.
        ball.GetComponent<SpellDamage>().hero = gameObject.GetComponent<playSoundEvent>().hero;
        ball.GetComponent<SpellDamage>().damage = damage;
        gameObject.GetComponent<playSoundEvent>().hero.GetComponent<HeroController>().play(spawnSound);

    }

    void rot()
    {
        if (enemy != null && dead==false)
        {
            float xdelta;
            xdelta = enemy.transform.position.x - transform.position.x;
            // An enemy at exactly the same x (xdelta 0) leaves the rotation unchanged. Setting
            // dead to true freezes the facing.
            if (xdelta > 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            if (xdelta < 0)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }
    }
}
