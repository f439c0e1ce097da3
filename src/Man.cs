using UnityEngine;

public class Man : MonoBehaviour {
	public float Speed = 10; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 Move = transform.position;
		
		// Removed once it passes z 110.
		if(Move.z > 110) Destroy(transform.gameObject);
		
		Move += transform.forward * Speed * Time.deltaTime;
		
		transform.position = Move;
		
	}
}
