// Stand-in for the Standard Assets script CharacterMotor: the game only switches it on and off.
using UnityEngine;

public class CharacterMotor : MonoBehaviour { }
