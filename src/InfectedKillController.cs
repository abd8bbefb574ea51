/*
 * Spawns a copy of moneySprite one unit above a given point, and dying zombies reach it through a
 * static instance.
 */
using UnityEngine;

public class InfectedKillController : MonoBehaviour
{
  //created singleton instance to call from other scripts
  public static InfectedKillController instance;

  public Transform moneySprite;
  public Vector3 moneyOffset;

  void Start()
  {
    // ZombieController.ApplyDamage calls SpawnMoney through this field, so it must be set before
    // any zombie dies.
    instance = this;
  }

  void Update()
  {

  }

  void OnKill()
  {

  }

  public void SpawnMoney(Vector3 spawnPosition)
  {
    Instantiate(moneySprite, spawnPosition + new Vector3(0, 1, 0), Quaternion.EulerAngles(0, 0, 0));
  }
}
