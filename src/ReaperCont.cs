using UnityEngine;

/// <summary>
/// Holds the ice slow and aggro.
/// </summary>
public class ReaperCont : MonoBehaviour
{
  private bool agr;

  public float speed;
  public float startSpeed;

  void Start()
  {
    startSpeed = speed;
  }

  public void AGR()
  {
    if (!agr)
    {
      agr = true;
    }
  }
}
