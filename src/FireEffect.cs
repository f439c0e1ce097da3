/*
 * Spawns the Effect prefab at this transform's position and rotation for two seconds, or the
 * Shotgun prefab for one second; Fire plays the first.
 */
using UnityEngine;

public class FireEffect : MonoBehaviour {
	public GameObject Effect;
	public GameObject Shotgun;
	public void Shot(){
		GameObject cEffect = Instantiate (Effect,transform.position,transform.rotation)as GameObject;
		Destroy (cEffect,2f);}
	public void SGShot(){
		GameObject cEffect = Instantiate (Shotgun,transform.position,transform.rotation)as GameObject;
		Destroy (cEffect,1f);}
	public void Fire(){
		Shot ();
	}
}
