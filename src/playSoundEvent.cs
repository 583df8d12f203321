using UnityEngine;

public class playSoundEvent : MonoBehaviour
{
    public GameObject hero;
}
