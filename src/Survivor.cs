using UnityEngine;

public class Survivor : MonoBehaviour {
	// EnemyManager sets it on each spawn and pools the survivor once it is false.
	public bool lifeFlag;
	public float speed = 1;
	private Transform hero;

	void Start () {
		hero = Camera.main.transform;
	}

	void Update () {
		if(!lifeFlag) return;
		// Walks on its own level toward the hero and is saved on reaching him.
		Vector3 to = hero.position;
		to.y = transform.position.y;
		transform.position = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, to) < 1) lifeFlag = false;
	}

	public void Die() {
		// Shooting a survivor takes a kill off, as an Archu target does.
		GameObject.Find("ScoreUI").GetComponent<CanvasScore>().Minus();
		lifeFlag = false;
	}
}
