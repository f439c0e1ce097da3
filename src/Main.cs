/*
 * Click loads the scene at build index 1.
 */
using UnityEngine;

public class Main : MonoBehaviour {

	public void Click() {
		Application.LoadLevel(1);
	}

}
