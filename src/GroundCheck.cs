/*
 * Tracks whether the hero is on the ground using "Ground" colliders and spawns splashes at "Swamp"
 * edges. Stay sets OnGround on every physics step, and Exit calls OnGrounding when leaving ground.
 * Enter handles landing effects: a lock after a fast fall, ending a kick-down and resetting the
 * high-jump cooldown.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public GameObject hero;

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            // Tested before OnGround is set below, so the cooldown reset and landing sound happen
            // only on the first grounded step.
            if (!hero.GetComponent<HeroController>().OnGround)
            {
                hero.GetComponent<HeroController>().AttackCooldownReset();
                hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().landing);
            }

            hero.GetComponent<HeroController>().OnGround = true;
            if (hero.GetComponent<HeroController>().OnG) { hero.GetComponent<HeroController>().OnGOff(); }
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "Ground")
        {
            float vel = hero.GetComponent<Rigidbody2D>().velocity.magnitude;

            // The magnitude includes both axes. At speed 80 the hero is locked unless already
            // taking damage; at 69 there is no lock.
            if (vel >= 70 && !hero.GetComponent<HeroController>().damageTaken)
            {
                hero.GetComponent<HeroController>().SneakLock();
            }

            if (hero.GetComponent<HeroController>().kickDown)
            {
                hero.GetComponent<HeroController>().kickDownOff(true);
            }
            hero.GetComponent<HeroController>().HighJumpCdReset();
        }
        // Entering a swamp splashes only when startWatSplash is set, while leaving one always
        // splashes.
        if (col.tag == "Swamp" && hero.GetComponent<HeroController>().startWatSplash)
        {
            // Obj_1 is spawned at the hero's x and at Obj_2's height.
            Instantiate(col.GetComponent<LinkToObjects>().Obj_1, new Vector2(hero.transform.position.x, col.GetComponent<LinkToObjects>().Obj_2.transform.position.y), Quaternion.identity);
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().waterSplash);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground" && hero.GetComponent<HeroController>().OnGround)
        {
            hero.GetComponent<HeroController>().OnGrounding();
        }
        if (col.tag == "Swamp")
        {
            Instantiate(col.GetComponent<LinkToObjects>().Obj_1, new Vector2(hero.transform.position.x, col.GetComponent<LinkToObjects>().Obj_2.transform.position.y), Quaternion.identity);
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().waterSplash);
        }
    }

}
