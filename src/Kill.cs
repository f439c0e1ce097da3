/*
 * Moves a figure forward until it collides, then turns it into a ragdoll and scores it by tag: Man
 * adds a kill and Archu removes one. Start freezes every child rigidbody and collider while the
 * Animation plays; Die reverses this, pushes each part and destroys the object two seconds later.
 * Score2 and ScoreUI are found by name in Start, so both must exist in the scene.
 */
using UnityEngine;

public class Kill : MonoBehaviour {
	public float Speed = 10;
	
	public GameObject Score;
	
	private bool Hit;
	
	public Rigidbody[] rig;

    public CanvasScore Score2;
    public CanvasScore CanvasText;    
	
	void Start () {
        Score2 = GameObject.Find("Score2").GetComponent<CanvasScore>();
        CanvasText = GameObject.Find("ScoreUI").GetComponent<CanvasScore>();
        rig = gameObject.GetComponentsInChildren<Rigidbody>();	
		foreach(Rigidbody r in rig) {
			r.isKinematic = true;
			r.useGravity = false;
			r.gameObject.GetComponent<Collider>().enabled = false;
		}
		
		gameObject.GetComponent<Animation>().enabled = true;
    }

	void Die()  {
		foreach(Rigidbody r in rig) {
			r.isKinematic = false;
			r.useGravity = true;
			r.gameObject.GetComponent<Collider>().enabled = true;
			// Each part is pushed along the figure's backward direction with a force of 2000.
			r.AddForce(transform.forward *-2000);
		}
		gameObject.GetComponent<Animation>().enabled = false;
		
		Hit = true;
		
		Destroy(transform.gameObject, 2);
	}

	void Update () {
		
		Vector3 Move = transform.position;
		
		// This check comes before the Hit check, so a figure past z 110 is removed even while it
		// is falling as a ragdoll.
		if(Move.z > 110) Destroy(transform.gameObject);
		if(Hit) return;
		
		Move += transform.forward * Speed * Time.deltaTime;
		
		transform.position = Move;
		
    }


	void OnCollisionEnter(Collision _col) {
		
		// The root collider is turned off before Die turns on the child colliders.
		GetComponent<Collider>().enabled = false;
		Die();
		if(transform.tag == "Man") {
			if(Score != null) Score.SendMessage("Plus");
            Score2.Plus();
            CanvasText.Plus();
		}
		if(transform.tag == "Archu") {
			if(Score != null) Score.SendMessage("Minus");
            Score2.Minus();
            CanvasText.Minus();
		}
	}
	
	void OnTriggerEnter(Collider _col) {
		// Score starts unset and is filled by passing through the Score trigger; a hit before that
		// scores only on the other two displays.
		if(_col.gameObject.tag == "Score") Score = _col.gameObject;
	}
}
