/*
 * A component whose two methods have empty bodies, so it does nothing.
 */
using UnityEngine;

public class ZombieScriptOnOff : MonoBehaviour {

	void OnBecomeVisible () 
	{
	}

	void OnBecomeInvisible () 
	{
	}
}
