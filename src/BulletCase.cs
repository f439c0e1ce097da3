/*
 * Spawns a bullet here, pushes it forward with a force of 100 and destroys it after half a second.
 */
using UnityEngine;

public class BulletCase : MonoBehaviour {
	public GameObject Bullet;
	public void Fire(){
		GameObject cloneBullet = Instantiate (Bullet,transform.position,Quaternion.identity) as GameObject;
		cloneBullet.name="Bullet";
		cloneBullet.GetComponent<Rigidbody>().AddForce (transform.forward*100f);
		Destroy (cloneBullet,0.5f);
	}
}
