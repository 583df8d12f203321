using UnityEngine;

/// <summary>
/// Stone guards: the ice slow and the stagger that EnemyStats sends from the guard parts.
/// </summary>
public class StoneGuardsCont : MonoBehaviour
{
  public float speed;
  public float startSpeed;
  public float dmgChance;

  private EnemyStats enStats;

  void Start()
  {
    enStats = GetComponent<EnemyStats>();
    startSpeed = speed;
  }

  public void attack_3_stagger(int percent)
  {
    float rand = Random.Range(0, 100);
    float charge = Random.Range(0, 100);
    if (percent >= rand && dmgChance >= charge && enStats.health > 0 && !enStats.stun)
    {
      GetComponent<Animator>().SetBool("DmgTaken", true);
    }
  }
}
