using UnityEngine;

/// <summary>
/// Holds the ice slow and aggro.
/// </summary>
public class iceFearCont : MonoBehaviour
{
  private bool agr;

  public float moveObjSpeed;
  public float startSpeed;

  void Start()
  {
    startSpeed = moveObjSpeed;
  }

  public void AGR()
  {
    if (!agr)
    {
      agr = true;
    }
  }
}
