/*
 * Stops the camera following the hero on the chosen axes while the hero is inside this trigger,
 * and restores following on exit.
 */
using UnityEngine;

public class camLimit : MonoBehaviour
{
    public bool x;
    public bool y;

    /// <summary>
    /// Reasserted on every physics step the hero stays inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            if (x)
            {
                col.GetComponent<HeroController>().camFollowX = false;
            }
            if (y)
            {
                col.GetComponent<HeroController>().camFollowY = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            if (x)
            {
                col.GetComponent<HeroController>().camFollowX = true;
            }
            if (y)
            {
                col.GetComponent<HeroController>().camFollowY = true;
            }
        }
    }

}
