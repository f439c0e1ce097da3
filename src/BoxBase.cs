/*
 * Keeps a breakable box resting on the Ground layer each frame and shatters it once when a bullet
 * trigger touches it: it plays a sound, hands its 34 child pieces to physics and calls the item
 * manager at its position with a random value from 0 to 3.
 */
using UnityEngine;

public class BoxBase : MonoBehaviour {

	public ItemManager im;
	public AudioClip sound;
	public bool broken=false;
	public float accelerator=0f;

	// Use this for initialization
	void Start () {
		im = GameObject.Find("ItemManager").GetComponent<ItemManager>();
	}
	
	void Gravity(){
		Vector3 _rayPos=transform.position;
		_rayPos.y+=10;
		Debug.DrawRay (_rayPos,Vector3.down*100f,Color.red);
		RaycastHit _hit;
		int _layerMask = 1<<LayerMask.NameToLayer("Ground");
		if(Physics.Raycast(_rayPos,Vector3.down,out _hit,100f,_layerMask)){
			Vector3 _pos=transform.position;
			// When the ground hit is at or above the box, it snaps up to that height and resets
			// fall speed; otherwise fall speed grows by one each frame.
			if(_hit.point.y>=transform.position.y){
				_pos.y=_hit.point.y;
				accelerator=0f;
			}
			else{
				accelerator++;
				_pos=transform.position;
				_pos.y-=accelerator*Time.deltaTime;
			}
			transform.position=_pos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Gravity ();
	}

	void OnTriggerEnter(Collider _col){
		if(_col.tag=="Bullet"){
			GetHit();
		}
		if(_col.tag=="Ground"){
			GetComponent<Rigidbody>().isKinematic=true;
			GetComponent<Rigidbody>().useGravity=false;
			GetComponent<Rigidbody>().isKinematic=false;
				}
	}

	public void GetHit(){
		if(broken)
			return;

		AudioSource.PlayClipAtPoint(sound,transform.position);
		broken=true;
		for(int i=0;i<34;i++){
			Transform _box=transform.FindChild("Render").FindChild("Box "+i);
			_box.GetComponent<Rigidbody>().isKinematic = false;
			_box.GetComponent<Rigidbody>().useGravity = true;
		}
		im.Use(transform.position,Random.Range(0,4));
	}
}
