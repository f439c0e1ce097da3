using UnityEngine;
using UnityEngine.UI;

public class Zombie : MonoBehaviour {
	// EnemyManager sets these on each spawn and pools the zombie once lifeFlag is false.
	public bool lifeFlag;
	public float hp;
	public bool onHit;
	public Image hpBar;
	// On while the zombie dies; Gun skips it meanwhile.
	public bool dieAni;

	void OnTriggerEnter(Collider _col) {
		// The shotgun's bullet.
		if(_col.tag == "Bullet" && !dieAni) {
			GetHit(50);
		}
	}

	public void GetHit(float damage) {
		onHit = true;
		hp -= damage;
		hpBar.fillAmount = hp / 100f;
		if(hp <= 0) Die();
	}

	public void Die() {
		dieAni = true;
		GameObject.Find("ScoreUI").GetComponent<CanvasScore>().Plus();
		// The death animation plays for 2 s.
		Invoke("Dead", 2);
	}

	void Dead() {
		// Ready to be spawned and shot again.
		dieAni = false;
		lifeFlag = false;
	}
}
