using UnityEngine;
using UnityEngine.UI;

public class CanvasScore : MonoBehaviour {
	public int Score;

	public void Plus(){
		Score++;
	}
	public void Minus(){
		// The score never drops below zero.
		if(Score>0)
			Score--;
	}
	// Update is called once per frame
	void Update () {
		// The label is rewritten every frame, e.g. 3 shows as "3 Kill".
		GetComponent<Text> ().text = Score + " Kill";
	}
}
