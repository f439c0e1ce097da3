/*
 * Spawns box at the given x and z, at this object's height, for five seconds.
 */
using UnityEngine;

public class ItemMaker : MonoBehaviour {
	public GameObject box;
	public ItemManager im;

	public void Use(Vector3 _pos) {

		_pos.y = transform.position.y;
		GameObject ins = Instantiate(box,_pos,Quaternion.identity) as GameObject;

		Destroy(ins, 5);


	}
}
