/*
 * Each physics step, moves this object's x along a cosine between its starting x plus minRange and
 * its starting x minus maxRange, at speed cycles per second. At time zero the weight is 1, so the
 * object starts at the plus-minRange end.
 */
using UnityEngine;

public class X_PositionCycler : MonoBehaviour {
	public float maxRange = 6,minRange,speed = .1f;
	float xPos,minPos,maxPos;
	// Use this for initialization
	void Start () 
	{
		xPos = transform.position.x;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void  FixedUpdate ()
	{
		minPos = xPos + minRange;
		maxPos = xPos - maxRange;
		
		float weight = Mathf.Cos (Time.time * speed * 2 * Mathf.PI) * 0.5f + 0.5f ;      
		float newXPos = minPos * weight + maxPos * ( 1- weight);
		
		transform.position = new Vector3 (newXPos,transform.position.y , transform.position.z);
	}
}
