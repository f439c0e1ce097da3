using UnityEngine;

public class Survivor : MonoBehaviour {
	// EnemyManager sets it on each spawn and pools the survivor once it is false.
	public bool lifeFlag;

	public void Die() {
		lifeFlag = false;
	}
}
