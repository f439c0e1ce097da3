using UnityEngine;

public class Score : MonoBehaviour {
	private float Number;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<TextMesh>().text = string.Format("{0} Kill", Number); 
	}
	
	void Minus() {
		// The kill count never goes below zero.
		if(Number> 0) Number--;
	}
	
	void Plus() {
		Number++;
	}
}
