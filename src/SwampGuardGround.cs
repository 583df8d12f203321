/*
 * Ground and water sensor for the swamp guard: its trigger contacts set the guard's OnGround and
 * spawn a splash with a sound at the water surface height.
 */
using UnityEngine;

public class SwampGuardGround : MonoBehaviour
{
    public GameObject enemy;

    public GameObject waterSplash;

    void OnTriggerEnter2D(Collider2D col)
    {
        // The entry splash waits for startWatSplash, but the exit splash below does not.
        if (col.tag == "Swamp" && enemy.GetComponent<SwampGuardCont>().startWatSplash)
        {
            Instantiate(waterSplash, new Vector2(transform.position.x, col.GetComponent<LinkToObjects>().Obj_2.transform.position.y), Quaternion.identity);
            enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().play(enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().waterSplash);
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // OnTriggerStay2D sets OnGround again on every physics step while touching ground, and
        // leaving any ground collider clears it.
        if (col.tag == "Ground")
        {
            enemy.GetComponent<SwampGuardCont>().OnGround = true;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<SwampGuardCont>().OnGround = false;
        }
        if (col.tag == "Swamp")
        {
            Instantiate(waterSplash, new Vector2(transform.position.x, col.GetComponent<LinkToObjects>().Obj_2.transform.position.y), Quaternion.identity);
            enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().play(enemy.GetComponent<EnemyStats>().hero.GetComponent<HeroController>().waterSplash);
        }
    }
}
