/*
 * Shows the head-shot indicator while onHead is set, then hides it and resets after showDelay
 * seconds.
 */
using UnityEngine;

public class HeadShot : MonoBehaviour {
    public bool onHead;
    public float showDelay;
    private float showTime;

	void Update () {
        if (!onHead) return;
        showTime += Time.deltaTime;

        if (showTime > showDelay) {
            gameObject.SetActive(false);
            onHead = false;
            showTime = 0;
        }


	}
}
