/*
 * Fires the gun every frame while the button is held, and on release clears the Shot flag on the
 * animator matching weapon state 0, 1 or 2.
 */
using UnityEngine;

public class FireButton : MonoBehaviour {
	public Animator[] Ani;
	public WeaponChange GunState;
	public bool OnClick;
	public Gun gun;

	// Update is called once per frame
	void Update () {
		if(OnClick){
			gun.Fire();}
	}
	public void ClickDown(){
		OnClick = true;}
	public void ClickUp(){
		OnClick = false;
		if(GunState.WeaponState == 0) Ani[0].SetBool ("Shot",false);
		if(GunState.WeaponState == 1) Ani[1].SetBool ("Shot",false);
		if(GunState.WeaponState == 2) Ani[2].SetBool ("Shot",false);
	}
}
