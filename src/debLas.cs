/*
 * Copies the enemy transform's position onto this object every physics step.
 */
using UnityEngine;

public class debLas : MonoBehaviour {
    public Transform enemy;
    private void FixedUpdate()
    {
        transform.position = enemy.position;
    }
}
