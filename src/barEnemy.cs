/*
 * Keeps a debuff icon or health bar attached to one enemy by reading that enemy's EnemyStats every
 * frame. The public flags choose what this object shows. An icon is moved to the enemy's
 * DebuffPosition while the matching EnemyStats flag is true, and the icon destroys itself once
 * that flag clears. Stun, bleed and armor icons shift left when runeDebuff is set, and the
 * elemental icons shift right when weapDebuff is set. A health bar only follows HealthBarPosition.
 * Every kind is removed when the enemy is gone or its health reaches zero.
 */
using UnityEngine;

public class barEnemy : MonoBehaviour
{
    public GameObject enemy;
    public bool stun;
    public bool bleed;
    public bool minusArmor;
    public bool fire;
    public bool ice;
    public bool lightning;
    public bool poison;
    public bool earth;
    public bool blood;
    public bool laser;
    public bool hpBar;

    /// <summary>
    /// World-unit distance used to move an icon sideways when two debuff slots are occupied at
    /// once. It is subtracted for the stun, bleed and armor icons and added for the elemental ones,
    /// so the two groups sit on opposite sides of DebuffPosition.
    /// </summary>
    private float secondDebPos = 1.75f;

    // Update is called once per frame
    void Update()
    {
        // Guards all the position updates so GetComponent is never called on a missing enemy; the
        // removal check at the end handles the null case on its own.
        if (enemy != null)
        {
            // The flag blocks are independent ifs, not else-ifs. If more than one flag were set on
            // the same object, each matching block would assign the position, and the last one to
            // run would decide where the object ends up.
            if (stun)
            {
                if (enemy.GetComponent<EnemyStats>().stun)
                {
                    // When runeDebuff is false, the icon sits exactly on the anchor; otherwise it
                    // moves aside to make room.
                    if (enemy.GetComponent<EnemyStats>().runeDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        // Only x changes. For example, with DebuffPosition at (3, 2) and
                        // runeDebuff set, the icon lands at (3 - 1.75, 2) = (1.25, 2).
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x - secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    // Unity's Destroy takes effect at the end of the frame, so the remaining
                    // checks in this Update still run on the same object.
                    Destroy(gameObject);
                }
            }

            if (bleed)
            {
                if (enemy.GetComponent<EnemyStats>().bleeding)
                {
                    if (enemy.GetComponent<EnemyStats>().runeDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x - secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            if (minusArmor)
            {
                if (enemy.GetComponent<EnemyStats>().armorReduce)
                {
                    if (enemy.GetComponent<EnemyStats>().runeDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x - secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            // From fire onward, each icon is keyed on weapDebuff instead of runeDebuff, and it
            // moves in the opposite direction.
            if (fire)
            {
                if (enemy.GetComponent<EnemyStats>().fire)
                {
                    if (enemy.GetComponent<EnemyStats>().weapDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        // With DebuffPosition at (3, 2) and weapDebuff set, the fire icon lands at
                        // (3 + 1.75, 2) = (4.75, 2), mirroring the 1.25 used for the left-side
                        // icons.
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x + secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            if (ice)
            {
                if (enemy.GetComponent<EnemyStats>().ice)
                {
                    if (enemy.GetComponent<EnemyStats>().weapDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x + secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            if (lightning)
            {
                if (enemy.GetComponent<EnemyStats>().lightning)
                {
                    if (enemy.GetComponent<EnemyStats>().weapDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x + secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            if (poison)
            {
                if (enemy.GetComponent<EnemyStats>().poison)
                {
                    if (enemy.GetComponent<EnemyStats>().weapDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x + secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }
            if (earth)
            {
                if (enemy.GetComponent<EnemyStats>().earth)
                {
                    if (enemy.GetComponent<EnemyStats>().weapDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x + secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            if (blood)
            {
                if (enemy.GetComponent<EnemyStats>().blood)
                {
                    if (enemy.GetComponent<EnemyStats>().weapDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x + secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            if (laser)
            {
                if (enemy.GetComponent<EnemyStats>().laser)
                {
                    if (enemy.GetComponent<EnemyStats>().weapDebuff == false)
                    {
                        transform.position = enemy.GetComponent<EnemyStats>().DebuffPosition.position;
                    }
                    else
                    {
                        transform.position = new Vector2(enemy.GetComponent<EnemyStats>().DebuffPosition.position.x + secondDebPos, enemy.GetComponent<EnemyStats>().DebuffPosition.position.y);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }


            // A health bar has no flag of its own that removes it; only the check below ends its
            // life.
            if (hpBar)
            {
                // The bar is placed at a separate HealthBarPosition anchor, so it never collides
                // with the debuff icon slots.
                transform.position = enemy.GetComponent<EnemyStats>().HealthBarPosition.position;
            }
        }
        // The null test comes first so that the || short-circuits and GetComponent is not called
        // on a missing enemy. Unity's overloaded == also reports a destroyed enemy as null, so an
        // icon outlives its enemy by at most one frame.
        if ((enemy == null) || (enemy.GetComponent<EnemyStats>().health <= 0))
        {
            // Zero and negative health are both treated as dead. This also removes icons whose
            // debuff flag is still set, for example a stun still active when the killing blow
            // lands.
            Destroy(gameObject);
        }

    }
}
