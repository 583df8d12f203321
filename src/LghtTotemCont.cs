using UnityEngine;

/// <summary>
/// Holds aggro and the stagger roll.
/// </summary>
public class LghtTotemCont : MonoBehaviour
{
  private bool agr;

  public float dmgChance;

  private EnemyStats enStats;

  void Start()
  {
    enStats = GetComponent<EnemyStats>();
  }

  public void AGR()
  {
    if (!agr)
    {
      agr = true;
    }
  }

  public void DMG()
  {
    float charge = Random.Range(0, 100);
    if (dmgChance >= charge && enStats.health > 0 && !enStats.stun)
    {
      GetComponent<Animator>().SetBool("DmgTaken", true);
    }
  }
}
