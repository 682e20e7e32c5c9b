/*
 * Each time it is enabled, this picks one of seven equally likely combinations of three zombies,
 * which are exactly the non-empty subsets, so at least one zombie is always active.
 */
using UnityEngine;

public class ZombieSelect3 : MonoBehaviour {

	public GameObject Zombie1;
	public GameObject Zombie2;
	public GameObject Zombie3;


	void OnEnable () {

		// r runs 0 to 6; each zombie is active in four of the seven cases, so each appears with
		// probability 4/7 and all three together with 1/7.
		int r = Random.Range(0, 7);
		if (r == 0) {
			Zombie1.SetActive(true);
			Zombie2.SetActive(true);
			Zombie3.SetActive(true);
		} else if (r == 1) {
			Zombie1.SetActive(true);
			Zombie2.SetActive(true);
			Zombie3.SetActive(false);
		} else if (r == 2) {
			Zombie1.SetActive(false);
			Zombie2.SetActive(true);
			Zombie3.SetActive(true);
		} else if (r == 3) {
			Zombie1.SetActive(true);
			Zombie2.SetActive(false);
			Zombie3.SetActive(true);
		} else if (r == 4) {
			Zombie1.SetActive(true);
			Zombie2.SetActive(false);
			Zombie3.SetActive(false);
		} else if (r == 5) {
			Zombie1.SetActive(false);
			Zombie2.SetActive(true);
			Zombie3.SetActive(false);
		} else if (r == 6) {
			Zombie1.SetActive(false);
			Zombie2.SetActive(false);
			Zombie3.SetActive(true);
		} 
	}
}
