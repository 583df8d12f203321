using UnityEngine;

/// <summary>
/// Holds the ice slow and the stagger roll.
/// </summary>
public class MoriatCont : MonoBehaviour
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
