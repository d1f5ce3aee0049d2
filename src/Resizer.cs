/*
 * Stores the renderer's half-width in world units in sizeofpart.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {
	public float sizeofpart;

	void Start(){
		sizeofpart = GetComponent<Renderer> ().bounds.extents.x;
	}

	void Update(){

	}

}
