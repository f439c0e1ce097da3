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
	public float speed = 1;
	// HP taken off the hero by a zombie that reaches him.
	public float damage = 20;
	private HeroHP hero;

	void Start () {
		hero = Camera.main.GetComponent<HeroHP>();
	}

	void Update () {
		if(dieAni || !lifeFlag) return;
		// Walks on its own level toward the hero; reaching him, it hurts him and returns to the pool.
		Vector3 to = hero.transform.position;
		to.y = transform.position.y;
		transform.position = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, to) < 1) {
			hero.HP -= damage;
			lifeFlag = false;
		}
	}

	void OnTriggerEnter(Collider _col) {
		// The shotgun's bullet.
		if(_col.tag == "Bullet" && !dieAni) {
			GetHit(50);
		}
	}

	public void GetHit(float _damage) {
		onHit = true;
		hp -= _damage;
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
