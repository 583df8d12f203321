using UnityEngine;

public class LinkToObjects : MonoBehaviour
{
    public GameObject Obj_1;
    public GameObject Obj_2;
    public GameObject Obj_3;
    public GameObject Obj_4;
    public AudioClip sound_1;
    public AudioClip sound_2;
    public AudioClip sound_3;
}
