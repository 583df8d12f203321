using UnityEngine;

/// <summary>
/// The parts other scripts use: the ice slow.
/// </summary>
public class SwampMonCont : MonoBehaviour
{
  public float speed;
  public float startSpeed;

  void Start()
  {
    startSpeed = speed;
  }
}
