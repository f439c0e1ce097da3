/*
 * Pools 50 zombies and 60 survivors as inactive children and hands out the first inactive one at a
 * requested position through Use. Each frame it deactivates active ones whose lifeFlag has gone
 * false, which returns them to the pool. When every pooled object of that kind is active, the
 * request is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour {
	public GameObject baseZombie;
	public GameObject[] baseSurvivor;
	public GameObject[] zombie;
	public GameObject[] survivor;

	public Image hpBar;
	// Use this for initialization
	void Start () {
		zombie=new GameObject[50];
		survivor=new GameObject[60];
		for(int i=0;i<zombie.Length;i++){
			zombie[i]=Instantiate(baseZombie,transform.position,Quaternion.identity) as GameObject;
			zombie[i].name="Zombie";
			zombie[i].transform.parent=transform;
			zombie[i].SetActive(false);
		}
		int bsi=0;
		for(int i=0;i<survivor.Length;i++){
			survivor[i]=Instantiate(baseSurvivor[bsi],transform.position,Quaternion.identity) as GameObject;
			survivor[i].name="Survivor";
			survivor[i].transform.parent=transform;
			survivor[i].SetActive(false);

			// Moves to the next prefab every ten survivors, so with three prefabs indices 0–9 use
			// the first, 10–19 the second and 20–59 keep the last.
			if(i%10==9 && bsi<baseSurvivor.Length-1)
				bsi++;
		}
	}

	public void Use(Vector3 _pos,int _type){
		//zombie 0, survivor 1
		if(_type==0){
			for(int i=0;i<zombie.Length;i++){
				if(!zombie[i].activeSelf){
					zombie[i].SetActive(true);
					zombie[i].transform.position=_pos;
					zombie[i].GetComponent<Zombie>().lifeFlag=true;
					zombie[i].GetComponent<Zombie>().hp=100f;
					zombie[i].GetComponent<Zombie>().onHit=false;
					zombie[i].GetComponent<Zombie>().hpBar=hpBar;
					break;
				}
			}
		}
		else if(_type==1){
			for(int i=0;i<survivor.Length;i++){
				if(!survivor[i].activeSelf){
					survivor[i].SetActive(true);
					survivor[i].transform.position=_pos;
					survivor[i].GetComponent<Survivor>().lifeFlag=true;
					break;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		for(int i=0;i<zombie.Length;i++){
			if(zombie[i].activeSelf){
				if(!zombie[i].GetComponent<Zombie>().lifeFlag){
					zombie[i].SetActive(false);
				}
			}
		}
		for(int i=0;i<survivor.Length;i++){
			if(survivor[i].activeSelf){
				if(!survivor[i].GetComponent<Survivor>().lifeFlag){
					survivor[i].SetActive(false);
				}
			}
		}
	}
}
