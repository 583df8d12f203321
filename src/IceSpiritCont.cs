using UnityEngine;

/// <summary>
/// Holds the ice slow, aggro and the stagger roll.
/// </summary>
public class IceSpiritCont : MonoBehaviour
{
  private bool agr;

  public float moveObjSpeed;
  public float startSpeed;
  public float dmgChance;

  private EnemyStats enStats;

  void Start()
  {
    enStats = GetComponent<EnemyStats>();
    startSpeed = moveObjSpeed;
  }

  public void AGR()
  {
    if (!agr)
    {
      agr = true;
    }
  }

  public void DMG(int percent)
  {
    float rand = Random.Range(0, 100);
    float charge = Random.Range(0, 100);
    if (percent >= rand && dmgChance >= charge && enStats.health > 0 && !enStats.stun)
    {
      GetComponent<Animator>().SetBool("DmgTaken", true);
    }
  }
}
