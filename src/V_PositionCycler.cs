/*
 * Each physics step, moves Mytransform's height along a cosine between its starting y plus
 * minRange and its starting y minus maxRange, at speed cycles per second; speed 0.1 gives a
 * ten-second cycle.
 */
using UnityEngine;

public class V_PositionCycler : MonoBehaviour {
    public Transform Mytransform;
	public float maxRange = 6,minRange,speed = .1f;
	float yPos,minPos,maxPos;
	void Start () 
	{
		yPos =  Mytransform.position.y;

	}
	void  FixedUpdate ()
	{
		minPos = yPos + minRange;
		maxPos = yPos - maxRange;
		
		float weight = Mathf.Cos (Time.time * speed * 2 * Mathf.PI) * 0.5f + 0.5f ;      
		float newYPos = minPos * weight + maxPos * ( 1- weight);
		
    	Mytransform.position = new Vector3 (Mytransform.position.x,newYPos , Mytransform.position.z);
	}
}
