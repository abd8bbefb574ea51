// Stand-in for the Standard Assets script FPSInputController: the game only switches it on and off.
using UnityEngine;

public class FPSInputController : MonoBehaviour { }
