/*
 * Keeps this object at the target's height without ever moving it down, and once move is set it
 * also climbs steadily at upspeed units per second.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	public Transform target;
	Vector3 folow;
	Vector3 vel;

	public float upspeed;
	public bool move;

	void Start(){
		upspeed = 1;
	}
	// Update is called once per frame
	void Update () {
		if(target.position.y>transform.position.y){folow = new Vector3(0,target.position.y,-10); transform.position = Vector3.SmoothDamp(transform.position, folow, ref vel, (0));}
		if(move){transform.position += new Vector3(0,upspeed*Time.deltaTime, 0);}
	}
}
