using UnityEngine;

/// <summary>
/// An arena; its enemies report their deaths here.
/// </summary>
public class FightZone : MonoBehaviour
{
    public int deadEnemies;

    public void enemyDead()
    {
        deadEnemies++;
    }
}
