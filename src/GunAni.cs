using UnityEngine;

/// <summary>
/// Holds an Animator reference only.
/// </summary>
public class GunAni : MonoBehaviour {
	public Animator Ani;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
