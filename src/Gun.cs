using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pistol, rifle and shotgun are picked by GunState.WeaponState 0, 1 and 2; each keeps a loaded
/// count and, except the pistol, a reserve count.
/// </summary>
public class Gun : MonoBehaviour {
	public GameObject Bullet,ShotEffect,headShot;
	public AudioClip[] sound;
	public BulletCase Case;
	public FireEffect Effect;
	public Image ReloadBar;
	public Text Now,Megazine;
	public WeaponChange GunState;
	public FireButton OnFire;
	public Animator[] Ani;
	public GameObject GetHit;


	public GameObject[] ShotSound;

	private float DelayTime;
	private float ReloadDelay,ReloadTime;
	private float ShootDelay = 0.08f;

	//총 총알 갯수
	public int RifleMegazineBullet,RifleBulletInMegazine;
	public int PistolBulletInMegazine;
	public int ShotGunMegazineBullet,ShotGunBulletInMegazine;
	private bool OnReload;

	// 총 총알 갯수 스타트값으로 넣어주기
	void Start () {
		RifleBulletInMegazine = 30;
		RifleMegazineBullet = 90;
		
		PistolBulletInMegazine = 12;

		ShotGunBulletInMegazine = 6;
		ShotGunMegazineBullet = 12;

	}
	

	void Update () {
		Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.forward * 50, Color.red);
		//총 체인지에 따른 총알갯수 UI 표시 변환
		if(GunState.WeaponState == 0) {
			// The shotgun branch never sets ShootDelay, so it keeps whatever value the last pistol
			// or rifle frame left, 0.08 from the start.
			ShootDelay = 0.08f;
			Now.text = "" + PistolBulletInMegazine;
			// The pistol has no reserve, and its reload refills to 12 without drawing from one.
			Megazine.text = "∞";
		}
		
		if(GunState.WeaponState == 1) {
			ShootDelay = 0.08f;
			Now.text = "" + RifleBulletInMegazine;
			Megazine.text = "" + RifleMegazineBullet;
		}
		
		if(GunState.WeaponState == 2) {
			Now.text = "" + ShotGunBulletInMegazine;
			Megazine.text = "" + ShotGunMegazineBullet;
		}

		//총을 바꿧을때 딜레이, 리로드시간 초기화
		if (GunState.ClickChange) {
			DelayTime = 0;
			ReloadTime = 0;
			GunState.ClickChange = false;
			OnReload = false;
		}

		//Fire 함수로 들어가서 리로드 작업
		if (OnReload) {
			Reload();
		}

		// ReloadDelay stays 0 until the first reload, and the bar stays empty until then;
		// afterwards it holds the last weapon's delay.
		ReloadBar.fillAmount = ReloadDelay > 0 ? ReloadTime / ReloadDelay : 0;
		//리로드때 흐른시간 / 리로드 딜레이 시간.
	}


	//총 발사 코드
	public void Fire () {
		//리로드 실행중이면 발사못하게 조치
		if (OnReload) return;

		//발사 딜레이를 위해 DelayTime으로 특정 시간 마다 발사
		DelayTime += Time.deltaTime;	

		// DelayTime only grows while Fire is called each frame, so holding fire gives one shot per
		// ShootDelay, about 12 a second at 0.08.
		if(DelayTime > ShootDelay) {
			//총알숫자 세는 영역 총알이 없으면 리로드로
			if (!CountBullet()) return;

			Case.Fire();

			//피스톨 기본샷
			if(GunState.WeaponState == 0) {
				PistolFire();
			}
			//라이플 로즈툼
			if(GunState.WeaponState == 1) {
				RifleFire();
			}
			//샷건 랠리툼
			if(GunState.WeaponState == 2) {
				ShotgunFire();
			}

			// Reset only after a shot; a failed CountBullet leaves DelayTime above ShootDelay, so
			// the first press after reloading fires at once.
			DelayTime = 0;
		}
		
 	}

	//피스톨 발사 이펙트
	void PistolFire () {
		RaycastHit hit;

		if(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 50)) {
			
			GetHit = hit.collider.gameObject;

			// Body hits deal 15 damage; zombies already playing their death animation are skipped.
			if(GetHit.tag == "Zombie" && !GetHit.GetComponent<Zombie>().dieAni) {
				GetHit.GetComponent<Zombie>().GetHit(15);
			}
			// Head colliders are children of the zombie, so the Zombie component is read from the
			// parent and the kill is instant.
			if(GetHit.tag == "Head" && !GetHit.transform.parent.GetComponent<Zombie>().dieAni) {
                AudioSource.PlayClipAtPoint(sound[0], transform.position);

                headShot.SetActive(true);
                headShot.GetComponent<HeadShot>().onHead = true;

                GetHit.transform.parent.GetComponent<Zombie>().Die();

            }
			if(GetHit.tag == "Survivor") {
				GetHit.GetComponent<Survivor>().Die();
			}
			if(GetHit.tag == "Box") {
				GetHit.GetComponent<BoxBase>().GetHit();
			}
			if (GetHit.tag == "Item") {
				// Item colliders sit on the render child of an ItemBase, hence the parent lookup.
				GetHit.transform.parent.GetComponent<ItemBase>().GetHit();
			}

		}

		//Base에 ShotSound라는 자식객체에 소리 컴포넌트 넣어놓고 생성시켜서 알아서 날라가게 조치
		GameObject cloneSound = Instantiate(ShotSound[0], transform.position, Quaternion.identity) as GameObject;
		cloneSound.name = "ShotSound";
		Destroy(cloneSound, 1);

		// Releasing the button after each pistol shot makes it one shot per press, unlike the
		// rifle.
		OnFire.ClickUp();
		Ani[0].SetBool("Shot",true);
		Effect.Fire();
    }

	//라이플 발사 이펙트
	void RifleFire () {
		Ani[1].SetBool("Shot",true);
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 50)) {

			GetHit = hit.collider.gameObject;

			if(GetHit.tag == "Zombie" && !GetHit.GetComponent<Zombie>().dieAni) {
				// Rifle body hits deal 30, twice the pistol.
				GetHit.GetComponent<Zombie>().GetHit(30);
			}
			if(GetHit.tag == "Head" && !GetHit.transform.parent.GetComponent<Zombie>().dieAni) {
                AudioSource.PlayClipAtPoint(sound[0], transform.position);

                headShot.SetActive(true);
                headShot.GetComponent<HeadShot>().onHead = true;

                GetHit.transform.parent.GetComponent<Zombie>().Die();

            }
			if(GetHit.tag == "Survivor") {
				GetHit.GetComponent<Survivor>().Die();
			}
			if(GetHit.tag == "Box") {
				GetHit.GetComponent<BoxBase>().GetHit();
			}

			if (GetHit.tag == "Item") {
				GetHit.transform.parent.GetComponent<ItemBase>().GetHit();
			}


		}
		GameObject cloneSound = Instantiate(ShotSound[1], transform.position, Quaternion.identity) as GameObject;
		cloneSound.name = "ShotSound";
		Destroy(cloneSound, 1);

		Effect.Fire();
	}

	//샷건 발사
	void ShotgunFire () {
		GameObject cloneSound = Instantiate(ShotSound[2], transform.position, Quaternion.identity) as GameObject;
		cloneSound.name = "ShotSound";
		Destroy(cloneSound, 2);

		// The shotgun hits by a physical bullet rather than a raycast; it lives 0.2 s, so with
		// force 5000 its reach depends on the bullet's mass.
		GameObject bullet = Instantiate(Bullet, transform.position, 
		                                Quaternion.LookRotation(transform.forward)) as GameObject;
		bullet.name = "Bullet";
		bullet.GetComponent<Rigidbody>().AddForce(transform.forward * 5000);
		Destroy(bullet, 0.2f);

		// 프리팹 만들때 넣어놨던 FireEffect 컴포넌트 안에 있는 함수
		Effect.SGShot();
		OnFire.ClickUp();
		Ani[2].SetBool("Shot",true);
	}

	//총알 개수 세는 함수 - 총알이 업으면 거짓을 넘김
	bool CountBullet () {
		//피스톨 일때
		if(GunState.WeaponState == 0) {
			if (PistolBulletInMegazine == 0) {
				OnReload = true;
				return false;
			}
			PistolBulletInMegazine--;
			return true;
		}
		//라이플 일때
		if(GunState.WeaponState == 1) {
			if (RifleBulletInMegazine == 0) {
				OnReload = true;
				return false;
			}
			RifleBulletInMegazine--;
			return true;
		}
		//샷건 일때
		if(GunState.WeaponState == 2) {
			if (ShotGunBulletInMegazine == 0) {
				OnReload = true;
				return false;
			}
			ShotGunBulletInMegazine--;
			return true;
		}

		// Any WeaponState other than 0 to 2 can never fire.
		return false;
	}

	//리로드 함수
	void Reload () {
		//피스톨 리로드
		if(GunState.WeaponState == 0) {
			//총알이 풀 일때 Return
			if (PistolBulletInMegazine == 12) {
				OnReload = false;
				return;
			}

			//리로드 애니메이션 작동
			Ani[0].SetBool("Reload",true);
			Ani[0].SetBool("Shot",false);

			//리로드 시간 물리적으로 쌓아놓다가 일정 시간이 되면 치우는 방식.
			ReloadTime += Time.deltaTime;
			ReloadDelay = 1.8f;

			//리로드 시간이 넘어서면 
			if (ReloadTime > ReloadDelay) {
				PistolBulletInMegazine = 12;
				ReloadTime = 0;
				OnReload = false;
				Ani[0].SetBool("Reload",false);
			}
		}
		//라이플 리로드
		if(GunState.WeaponState == 1) {
			// A full magazine or an empty reserve ends the reload at once, so no animation or wait
			// happens.
			if (RifleBulletInMegazine == 30 || RifleMegazineBullet == 0) {
				OnReload = false;
				return;
			}
			Ani[1].SetBool("Reload",true);
			Ani[1].SetBool("Shot",false);

			ReloadTime += Time.deltaTime;
			ReloadDelay = 3.18f;

			if (ReloadTime > ReloadDelay) {
				// Tops up to 30; e.g. 12 loaded and 10 in reserve gives Change 18, capped to 10,
				// leaving 22 loaded and 0 reserve.
				int Change = 30 - RifleBulletInMegazine;
				//가지고 있는 총알이 30개 이하일때.
				if (RifleMegazineBullet < Change) {
					Change = RifleMegazineBullet;
					RifleMegazineBullet = 0;
				}
				else RifleMegazineBullet -= Change;

				RifleBulletInMegazine += Change;

				ReloadTime = 0;
				OnReload = false;
				Ani[1].SetBool("Reload",false);
			}
		}
		//샷건 리로드
		if(GunState.WeaponState == 2) {
			if (ShotGunBulletInMegazine == 6 || ShotGunMegazineBullet == 0) {
				OnReload = false;
				return;
			}



			Ani[2].SetBool("Reload",true);
			Ani[2].SetBool("Shot",false);

			ReloadTime += Time.deltaTime;
			ReloadDelay = 2.2f;

			if (ReloadTime > ReloadDelay) {
				// Same top-up as the rifle with a magazine of 6.
				int Change = 6 - ShotGunBulletInMegazine;
				if (ShotGunMegazineBullet < Change) {
					Change = ShotGunMegazineBullet;
					ShotGunMegazineBullet = 0;
				}
				else ShotGunMegazineBullet -= Change;
				
				ShotGunBulletInMegazine += Change;
				
				ReloadTime = 0;
				OnReload = false;
				Ani[2].SetBool("Reload",false);
			}
		}
	}

	//외부에서 리로드 실행시키는 함수
	public void ReloadButton () {
		// Only sets the flag; the reload ends on its own if the magazine is full.
		OnReload = true;
	}



}
