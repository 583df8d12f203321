using UnityEngine;

/// <summary>
/// Holds the ice slow.
/// </summary>
public class GeldarCont : MonoBehaviour
{
  public float speed;
  public float startSpeed;

  void Start()
  {
    startSpeed = speed;
  }
}
