/*
 * Applies enemy hits to the hero while a collider tagged "EnemyDamage" stays in this trigger, and
 * pushes the hero sideways out of colliders tagged "EnemyHead". A hit is skipped while
 * HeroController reports damageTaken, damageTakenCD or Dead, while health is zero or less or
 * astral is set, and during a roll when the source has NoRollDamage. For each hit it reads the
 * collider's EnemyDamage settings, works out direction and facing, rolls a debuff, then calls
 * HC.damage, plays the sound and may drain stamina or destroy the missile. HC and HS are cached in
 * Start, so hero must be assigned by then.
 */
using UnityEngine;

public class DamageTaken : MonoBehaviour
{
    public GameObject hero;
    /// <summary>
    /// Blocks only sources without damageOnRoll; damageOnRoll sources ignore it.
    /// </summary>
    public bool iframes;
    HeroController HC;
    HeroStats HS;

    void Start()
    {
        HC = hero.GetComponent<HeroController>();
        HS = hero.GetComponent<HeroStats>();
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "EnemyDamage" && !HC.damageTaken && !HC.damageTakenCD && !HC.Dead && HS.health > 0 && !HS.astral)
        {
            bool canHit = true;
            // A rolling hero is immune only to sources flagged NoRollDamage; other sources still
            // hit during a roll.
            if (HC.roll && col.GetComponent<EnemyDamage>().NoRollDamage) {canHit = false;}

            if (canHit)
            {
                // The two branches split on damageOnRoll, so at most one of them runs per call.
                if (!col.GetComponent<EnemyDamage>().damageOnRoll && !iframes && !HC.damageTakenCD && !HC.damageTaken)
                {
                    bool phy = col.GetComponent<EnemyDamage>().physical;
                    bool dir = false;
                    int dm = 0;
                    float dir2;
                    // Positive dir2 means the enemy is to the hero's right. dm is 1 when the enemy
                    // is right and RotateLeft is false, or at or left and RotateLeft is true.
                    // Example: enemy at x=5, hero at x=3 gives dir2=2, dir=false, and dm=1 if
                    // RotateLeft is false.
                    dir2 = col.transform.position.x - hero.transform.position.x;
                    if (dir2 > 0)
                    {
                        dir = false;
                        if (HC.RotateLeft) { dm = 0; }
                        if (!HC.RotateLeft) { dm = 1; }
                    }
                    if (dir2 <= 0)
                    {
                        dir = true;
                        if (HC.RotateLeft) { dm = 1; }
                        if (!HC.RotateLeft) { dm = 0; }
                    }

                    int debuff = 0;
                    // The roll is an integer 0 to 99 and succeeds when DebuffChance is at least
                    // the roll, so a chance of 30 succeeds on 31 of 100 values, and 0 still
                    // succeeds 1% of the time.
                    int chance = Random.Range(0, 100);
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Frozen && col.GetComponent<EnemyDamage>().DebuffChance >= chance) { debuff = 1; }
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Poison && col.GetComponent<EnemyDamage>().DebuffChance >= chance) { debuff = 2; }
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Bleeding && col.GetComponent<EnemyDamage>().DebuffChance >= chance) { debuff = 3; }
                    // Burning is the only debuff that also passes the source's armor reduction
                    // into HeroStats.
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Burning && col.GetComponent<EnemyDamage>().DebuffChance >= chance) 
                    { 
                        debuff = 4;
                        HS.burningMinus = col.GetComponent<EnemyDamage>().minusArmor;
                    }

                    HC.damage(col.GetComponent<EnemyDamage>().damage, phy, col.GetComponent<EnemyDamage>().pushX, col.GetComponent<EnemyDamage>().pushY, dir, dm, debuff, col.GetComponent<EnemyDamage>().DebuffTime, col.GetComponent<EnemyDamage>().DebuffDamage);
                    HS.play(col.GetComponent<EnemyDamage>().damageSound);
                    // Lightning drains stamina by damage over 1.5, so damage 30 costs 20 stamina.
                    if (col.GetComponent<EnemyDamage>().lightningDamage) { HS.staminaChange(-(col.GetComponent<EnemyDamage>().damage / 1.5f), true, 0); }
                    // Missiles of type destroy or onlyHero are removed after landing a hit.
                    if (col.GetComponent<EnemyDamage>().MissileType == EnemyDamage.mt.destroy || col.GetComponent<EnemyDamage>().MissileType == EnemyDamage.mt.onlyHero) { col.GetComponent<EnemyDamage>().destr(); }
                }
                if (col.GetComponent<EnemyDamage>().damageOnRoll && !HC.damageTakenCD && !HC.damageTaken)
                {
                    bool phy = col.GetComponent<EnemyDamage>().physical;
                    bool dir = false;
                    int dm = 0;
                    float dir2;
                    dir2 = col.transform.position.x - hero.transform.position.x;
                    if (dir2 > 0)
                    {
                        dir = false;
                        if (HC.RotateLeft) { dm = 0; }
                        if (!HC.RotateLeft) { dm = 1; }
                    }
                    if (dir2 <= 0)
                    {
                        dir = true;
                        if (HC.RotateLeft) { dm = 1; }
                        if (!HC.RotateLeft) { dm = 0; }
                    }

                    int debuff = 0;
                    int chance = Random.Range(0, 100);
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Frozen && col.GetComponent<EnemyDamage>().DebuffChance >= chance) { debuff = 1; }
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Poison && col.GetComponent<EnemyDamage>().DebuffChance >= chance) { debuff = 2; }
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Bleeding && col.GetComponent<EnemyDamage>().DebuffChance >= chance) { debuff = 3; }
                    if (col.GetComponent<EnemyDamage>().debuff == EnemyDamage.Debuff.Burning && col.GetComponent<EnemyDamage>().DebuffChance >= chance)
                    {
                        debuff = 4;
                        HS.burningMinus = col.GetComponent<EnemyDamage>().minusArmor;
                    }

                    HC.damage(col.GetComponent<EnemyDamage>().damage, phy, col.GetComponent<EnemyDamage>().pushX, col.GetComponent<EnemyDamage>().pushY, dir, dm, debuff, col.GetComponent<EnemyDamage>().DebuffTime, col.GetComponent<EnemyDamage>().DebuffDamage);
                    HS.play(col.GetComponent<EnemyDamage>().damageSound);
                    // In this branch the drain is damage over 2, so damage 30 costs 15 stamina.
                    if (col.GetComponent<EnemyDamage>().lightningDamage) { HS.staminaChange(-(col.GetComponent<EnemyDamage>().damage / 2f), true, 0); }
                    if (col.GetComponent<EnemyDamage>().MissileType == EnemyDamage.mt.destroy || col.GetComponent<EnemyDamage>().MissileType == EnemyDamage.mt.onlyHero) { col.GetComponent<EnemyDamage>().destr(); }
                }
            }
        }
        // Heads push the hero aside unless rolling or kicking down.
        if (col.tag == "EnemyHead" && !HC.roll && !HC.kickDown)
        {
            float dir2;
            // dir2 is measured from this trigger's position, not the hero's.
            dir2 = col.transform.position.x - transform.position.x;
            if (dir2 < 0)
            {
                // Subtracting right times -25 moves the hero right, away from a head on the left.
                // With a fixed step of 0.02 that is 0.5 units per call; when dir2 is exactly 0
                // there is no push.
                hero.transform.position -= hero.GetComponent<HeroController>().cam.transform.right * -25f * Time.fixedDeltaTime;
            }
            if (dir2 > 0)
            {
                hero.transform.position -= hero.GetComponent<HeroController>().cam.transform.right * 25f * Time.fixedDeltaTime;
            }
        }
    }
}
