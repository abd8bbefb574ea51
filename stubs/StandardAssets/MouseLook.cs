// Stand-in for the Standard Assets script MouseLook: the game only switches it on and off.
using UnityEngine;

public class MouseLook : MonoBehaviour { }
