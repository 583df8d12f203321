using UnityEngine;

/// <summary>
/// Holds the stagger roll.
/// </summary>
public class IllusionCont : MonoBehaviour
{
  public float dmgChance;

  private EnemyStats enStats;

  void Start()
  {
    enStats = GetComponent<EnemyStats>();
  }

  public void stagger(int percent)
  {
    float rand = Random.Range(0, 100);
    float charge = Random.Range(0, 100);
    if (percent >= rand && dmgChance >= charge && enStats.health > 0 && !enStats.stun)
    {
      GetComponent<Animator>().SetBool("DmgTaken", true);
    }
  }
}
