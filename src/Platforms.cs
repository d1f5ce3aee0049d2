/*
 * Gives a platform its size variant and, when its first grandchild is named "Moveble", moves it
 * back and forth between bounds taken from the camera's Generator once it becomes visible.
 * FallingDown lowers it step by step and keeps going while the coroutines run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Platforms : MonoBehaviour {
	
	Vector3 right;
	Vector3 left;
	public GameObject[] sizes;
	float speed;
	public int size;

	void Start(){
		if (size != 0) {
			SetSize ();
		} 
	}

	void SetSize(){
		// Size 2 activates sizes[0] and 3 activates sizes[1]; a size of 0 activates nothing.
		sizes [size-2].SetActive (true);
	}

	void OnBecameVisible(){
		if (transform.GetChild (0).GetChild (0).name == "Moveble") {
			right = Vector3.zero;
			right.y = transform.position.y;
			// The bounds are inset by size / 2.5, so a size of 5 stays 2 units inside each edge.
			right.x = GameObject.Find("Main Camera").GetComponent<Generator>().pos_right - size / 2.5f;

			left = Vector3.zero;
			left.y = transform.position.y;
			left.x = GameObject.Find("Main Camera").GetComponent<Generator>().pos_left + size / 2.5f;

			speed = Random.Range(0.01f, 0.02f);

			StartCoroutine(MovingLeft());
		}
	}


	public void FallingDown(){
		StartCoroutine (Falling());
	}

	IEnumerator Falling() {
		yield return new WaitForSeconds(Time.deltaTime);
		transform.position -= new Vector3 (0, 2.5f * Time.deltaTime, 0);
		StartCoroutine (Falling());
	}


	/// <summary>
	/// Each step waits deltaTime and moves at most speed units, then starts the next step. Reaching
	/// a bound starts the opposite direction, so the platform moves back and forth.
	/// </summary>
	IEnumerator MovingLeft(){
		yield return new WaitForSeconds (Time.deltaTime);
		if(transform.position.x > left.x){
			transform.position = Vector3.MoveTowards(transform.position,left,speed);
			StartCoroutine (MovingLeft());
		}else{
			StartCoroutine(MovingRight());
		}

	}

	IEnumerator MovingRight(){
		yield return new WaitForSeconds (Time.deltaTime);
		if(transform.position.x < right.x){
			transform.position = Vector3.MoveTowards(transform.position,right,speed);
			StartCoroutine (MovingRight());
		}else{
			StartCoroutine(MovingLeft());
		}
	}
}
