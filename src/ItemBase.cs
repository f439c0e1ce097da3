/*
 * A pickup that, once hit, moves toward hero each frame and is looted by its type within one unit.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour {
	public AudioClip sound;

	public bool lifeFlag;
	public int type;
	public GameObject im;

	public bool onHit;

	public Transform hero;



	void OnTriggerEnter(Collider _col) {
		// A Bullet-tagged trigger counts as a hit, the same as a direct GetHit call.
		if(_col.tag == "Bullet") {
			GetHit();
		}
	}
	
	public void GetHit() {
		onHit = true;
	}


	void Update () {
		if (!onHit) return;

		Vector3 dir = hero.position - transform.position;
		Vector3 newDir = dir.normalized;

		float dist = Vector3.Distance(hero.position, transform.position);


		transform.Translate(newDir * 50 * Time.deltaTime);
		// Distance is measured before this frame's move.
		if (dist < 1) {
			im.GetComponent<ItemManager>().LootItem(type);
			AudioSource.PlayClipAtPoint(sound, transform.position);
			lifeFlag = false;
		}
	}
}
