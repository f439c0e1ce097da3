using UnityEngine;

public class WeaponChange : MonoBehaviour {
	// 0 pistol, 1 rifle, 2 shotgun.
	public int WeaponState;
	// Set when the weapon changes; Gun resets its delays and clears it.
	public bool ClickChange;

	// The weapon button: pistol, rifle, shotgun, then the pistol again.
	public void Change() {
		WeaponState = (WeaponState + 1) % 3;
		ClickChange = true;
	}
}
