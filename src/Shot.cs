/*
 * Removes its own object on its first collision with anything.
 */
using UnityEngine;

public class Shot : MonoBehaviour {
	void OnCollisionEnter(Collision _col) {
		Destroy(transform.gameObject);
	}
}
