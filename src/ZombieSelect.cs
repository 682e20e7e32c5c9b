/*
 * Each time this object is enabled, exactly one of four zombie objects is activated and the other
 * three deactivated, so the choice is made again on every re-enable.
 */
using UnityEngine;

public class ZombieSelect : MonoBehaviour {

	public GameObject Zombie1;
	public GameObject Zombie2;
	public GameObject Zombie3;
	public GameObject Zombie4;

	void OnEnable () {

		// Integer Random.Range excludes 4, so r is 0 to 3 and each zombie has an equal quarter
		// chance.
		int r = Random.Range(0, 4);
		if (r == 0) {
			Zombie1.SetActive(true);
			Zombie2.SetActive(false);
			Zombie3.SetActive(false);
			Zombie4.SetActive(false);
		} else if (r == 1) {
			Zombie1.SetActive(false);
			Zombie2.SetActive(true);
			Zombie3.SetActive(false);
			Zombie4.SetActive(false);
		} else if (r == 2) {
			Zombie1.SetActive(false);
			Zombie2.SetActive(false);
			Zombie3.SetActive(true);
			Zombie4.SetActive(false);
		} else if (r == 3) {
			Zombie1.SetActive(false);
			Zombie2.SetActive(false);
			Zombie3.SetActive(false);
			Zombie4.SetActive(true);
		}
	}
}
