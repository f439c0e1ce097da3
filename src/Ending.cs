/*
 * Survives scene loads; while onGame is set it copies the score UI's kill count, otherwise it
 * writes a win or loss message with that count to the object named Text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ending : MonoBehaviour {
	public bool vic;
	public string ending;
	public int score;
	public GameObject scoreUI;

	public bool onGame;

	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update () {
		if(onGame)
			score=scoreUI.GetComponent<CanvasScore>().Score;
		else{
			if(vic)
				ending="You are Hero!!\nYou saved our lives!\n\n"+score+" KILLS";
			else
				ending="You tried your best!\nCan't save everyone.\n\n"+score+" KILLS";

			GameObject.Find("Text").GetComponent<Text>().text=ending;
		}
	}
}
