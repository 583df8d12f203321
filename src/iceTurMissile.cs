/*
 * On reaching ground, it places an object from the IceTurret prefab and configures it in one of
 * two ways. With poisSnake false it sets up an iceTurret component; otherwise it sets up a
 * poisonSnake. It then plays instSound and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class iceTurMissile : MonoBehaviour
{
    public GameObject IceTurret;
    public float damage;
    public int level;
    public GameObject hero;
    public AudioClip instSound;
    public bool poisSnake;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            if (poisSnake == false)
            {
                GameObject trap = Instantiate(IceTurret, transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                trap.GetComponent<iceTurret>().damage = damage;
                trap.GetComponent<iceTurret>().hero = hero;
                trap.GetComponent<iceTurret>().level = level;
            }
            else
            {
                // The snake copies the hero's rotation, so it starts facing the same way as the
                // hero. It also needs the hero set on playSoundEvent, because
                // poisonSnake.spawnMissile reads the hero from there.
                GameObject trap = Instantiate(IceTurret, transform.position, hero.transform.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
                trap.GetComponent<poisonSnake>().damage = damage;
                trap.GetComponent<playSoundEvent>().hero = hero;
                trap.GetComponent<poisonSnake>().hero = hero;
            }
            hero.GetComponent<HeroController>().play(instSound);
            Destroy(gameObject);
        }




    }
}
