/*
 * Each time it is enabled, this picks one of three layouts with equal chance: both zombies, only
 * the first, or only the second.
 */
using UnityEngine;

public class ZombieSelect2 : MonoBehaviour {

	public GameObject Zombie1;
	public GameObject Zombie2;


	void OnEnable () {

		// r is 0, 1 or 2 because the upper bound is excluded.
		int r = Random.Range(0, 3);
		if (r == 0) {
			Zombie1.SetActive(true);
			Zombie2.SetActive(true);
		} else if (r == 1) {
			Zombie1.SetActive(true);
			Zombie2.SetActive(false);
		} else if (r == 2) {
			Zombie1.SetActive(false);
			Zombie2.SetActive(true);
		} 
	}
}
