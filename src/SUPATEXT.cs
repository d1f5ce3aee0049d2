/*
 * Shows a popup text on the GUI sorting layer. It slides in from the left to local x 0, waits one
 * second, then drifts right until it leaves the view and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class SUPATEXT : MonoBehaviour {
	public string WHATTEXT;

	void Start () {
		GetComponent<TextMesh>().text = WHATTEXT;
		GetComponent<Renderer> ().sortingLayerName = "GUI";
		GetComponent<Renderer> ().sortingOrder = 1;
		StartCoroutine (tothecentr ());

	}

	IEnumerator tothecentr(){
		// A text starting at x 0 or more skips the slide, and the move also sets local z to 10.
		if(transform.localPosition.x < 0){
			yield return new WaitForSeconds(Time.deltaTime);
			transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (0, transform.localPosition.y,10),25f * Time.deltaTime);
			StartCoroutine (tothecentr ());
		} else{
			// After the pause, goaway moves 25 units/s right with no stop; OnBecameInvisible ends
			// it.
			yield return new WaitForSeconds(1f);
			StartCoroutine(goaway());
		}
	}

	IEnumerator goaway(){
		yield return new WaitForSeconds(Time.deltaTime);
		transform.localPosition = transform.localPosition + new Vector3(25f * Time.deltaTime, 0, 0);
		StartCoroutine (goaway ());
	}

	void OnBecameInvisible(){
		Destroy (gameObject);
	}

}
