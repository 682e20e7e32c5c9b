/*
 * Swaps the two lights once per whole second of game time, with light1 on during even seconds.
 */
using UnityEngine;

public class SirenLight : MonoBehaviour
{
  public GameObject light1;
  public GameObject light2;

  void Start()
  {

  }

  void Update()
  {
    bool enable = Mathf.FloorToInt(Time.time) % 2 == 0;

    light1.SetActive(enable);
    light2.SetActive(!enable);
  }
}
