using UnityEngine;

/// <summary>
/// Holds the ice slow.
/// </summary>
public class ManeaterCont : MonoBehaviour
{
  public float speed;
  public float startSpeed;

  void Start()
  {
    startSpeed = speed;
  }
}
