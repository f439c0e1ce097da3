/*
 * Counts gameTime down, shows it and the HP bar, and loads scene 2 as a loss or win.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroHP : MonoBehaviour {
	public Image HpBar;
	public Text timeText;
	public float HP,fullHP;
	public float gameTime;
	public Ending end;
	
	void Start () {
		end.onGame = true;
		// The bar's full width is the HP set before Start.
		fullHP = HP;
	}

	void Update () {
		gameTime -= Time.deltaTime;
		timeText.text = string.Format("{0:0.00}", gameTime);

		HpBar.fillAmount = HP / fullHP;

		// 패배조건과 승리조건.
		if (HP <= 0) {
			end.onGame = false;
			end.vic = false;
			Application.LoadLevel(2);
		}
		else if(gameTime <= 0) {
			end.onGame = false;
			end.vic = true;
			Application.LoadLevel(2);
		}
	}
}
