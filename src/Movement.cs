/*
 * Controls the player body. Booster and coin triggers and platform, spike and UpWard collisions
 * play sounds, add upward impulses and report to GameInterface, while LateUpdate steers sideways
 * from touch or tilt. UPWARD frees rotation, and LateUpdate locks it again once the body falls.
 * Restart makes the sprite half transparent and ignores every contact for one second. Leaving the
 * view or touching a spike hides the player through Poof, then calls GameInterface.Fail.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	Rigidbody2D body;
	Camera cam;
	float halfscreen;
	public GameObject POOF;
	public float strongjump;
	bool restart;

	void Start(){
		cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		// The integer pixel width is halved, so 1080 gives 540. A touch exactly on this x steers
		// neither way.
		halfscreen = cam.pixelWidth/2;
		body = GetComponent<Rigidbody2D> ();
		strongjump = 10f;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (!restart) {
			if (coll.tag == "Particl") {
				Sounds.instance.Play ("booster");
				Plop ();
				// A booster adds an impulse of 1. WOW appears when the vertical speed read
				// afterwards is above 15.
				UPWARD (1);
				if (body.velocity.y > 15){
					GameInterface.instance.YOUCOOL("WOW!");
				}
				Destroy (coll.gameObject);
			}
			if(coll.tag == "Coin"){
				GameInterface.instance.YOUCOOL("COOL!");
				Sounds.instance.Play ("coin");
				GameInterface.instance.AddCoin (1);
				Plop ();
				Destroy (coll.gameObject);
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (!restart) {
			if (coll.gameObject.tag == "Spike") {
				Poof ();
				GameInterface.instance.Fail ();
			}
			
			// get the collision normal
			ContactPoint2D contact = coll.contacts [0];
			// if the normal is facing upwards
			
			if (contact.normal.y > 0 && coll.gameObject.tag == "Platform") {
				if (coll.gameObject.name == "Faller") {
					Sounds.instance.Play ("jump");
					UPWARD (strongjump);
					coll.gameObject.transform.parent.parent.gameObject.GetComponent<Platforms> ().FallingDown ();
				}
				if (coll.gameObject.name == "Jumper") {
					Sounds.instance.Play ("jump");
					UPWARD (strongjump);
				}

				// The platform's grandparent must be named with an integer, which int.Parse turns
				// into the counter id; any other name throws here. Platforms other than Faller and
				// Jumper get only this counter update and no impulse.
				int id_in_game_interface = int.Parse (coll.gameObject.transform.parent.parent.gameObject.name);
				GameInterface.instance.ChangeCounter (id_in_game_interface);

			}
			if (contact.normal.y > 0.8 && coll.gameObject.tag == "UpWard") {
				Sounds.instance.Play ("jump");
				UPWARD (strongjump + 1);
			}
		}

	}

	public void Restart(){
		GetComponent<SpriteRenderer> ().color = new Color (1f,1f,1f,0.5f);
		restart = true;
		Invoke ("UndoRestart", 1f);

	}

	void UndoRestart(){
		GetComponent<SpriteRenderer> ().color = new Color (1f,1f,1f,1f);
		restart = false;
	}

	public void UPWARD(float strong){
		body.constraints = RigidbodyConstraints2D.None;
		body.AddTorque (0.5f, ForceMode2D.Impulse);
		// At an upward speed of 20 or more, the impulse is skipped and only the torque is added,
		// which caps stacked boosts.
		if (body.velocity.y < 20) {
			body.AddForce (Vector3.up * strong, ForceMode2D.Impulse);
		}
	}



	void OnBecameInvisible(){
		Poof ();
		GameInterface.instance.Fail ();
	}

	void Plop(){
		var top = Instantiate (POOF);
		top.transform.position = transform.position;
	}

	void Poof(){
		Sounds.instance.Play ("fail");
		var top = Instantiate (POOF);
		top.transform.position = transform.position;
		gameObject.SetActive (false);
	}

	void LateUpdate () {
		if (Profile.instance.getTypeInput() == 0) {
			if (Input.touchCount > 0 && Input.GetTouch (0).position.x > halfscreen) {
				// Each frame adds 15 * deltaTime to the horizontal speed, about 0.25 at 60 fps, so
				// holding adds roughly 15 units/s every second.
				body.velocity = body.velocity + new Vector2 (15f * Time.deltaTime, 0);
			}
			
			if (Input.touchCount > 0 && Input.GetTouch (0).position.x < halfscreen) {
				body.velocity = body.velocity - new Vector2 (15f * Time.deltaTime, 0);
			}
		} else {
			if (Input.acceleration.x > 0) {
				body.velocity = body.velocity + new Vector2 (15f * Time.deltaTime, 0);
			}
			
			if (Input.acceleration.x < 0) {
				body.velocity = body.velocity - new Vector2 (15f * Time.deltaTime, 0);
			}
		}
		if (body.velocity.y < 0) {
			body.constraints = RigidbodyConstraints2D.FreezeRotation;
		}



	}
}
