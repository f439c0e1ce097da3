using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour {
	public Gun gun;
	public HeroHP hp;

	public Image[] itemImage, allImage;
	public GameObject[] itemType, allItem, render;
	public GameObject baseItem;
	public int typeNum;

	// 인벤토리 인벤토리의 상태를 갖고 있을 인트 배열을 만들고 값이 존재하는 곳에 이미지 넣기.
	public int[] invenState;
	public Button[] invenButton; 

	public bool fullInven;
	public int check;



	void Start () {
		// 아이템 합성시 번호만 바꿔서 손쉽게 작업이 가능하게
		invenState = new int[3];

		// 사옹중인 이테만을 나타내기 위해 사용
		allItem = new GameObject[typeNum * 10];

		//맵에 나올 아이템
		render = new GameObject[typeNum * 10];

		//인벤토리에 나타낼 이미지가 담길 자리
		allImage = new Image[itemImage.Length * 4];

		for (int j = 0; j < invenState.Length; j++) {
			invenState[j] = -1;
		}

		int type = 0;

		for (int i = 0; i < allImage.Length; i++) {
			allImage[i] = Instantiate(itemImage[type], transform.position, Quaternion.identity) as Image;
			allImage[i].name = "Image";
			allImage[i].transform.parent = GameObject.Find("Inventory").transform;
			allImage[i].gameObject.SetActive(false);

			// Every 4 images the prefab moves to the next type, matching the index layout above.
			if ((i + 1) % 4 == 0) type++;
		}

		for (int k = 0; k < allItem.Length; k++) {
			allItem[k] = Instantiate(baseItem, transform.position, Quaternion.identity) as GameObject;
			allItem[k].name = "Base";
			allItem[k].transform.parent = transform;
			allItem[k].SetActive(false);
		}

		type = 0;
		for (int k = 0; k < render.Length; k++) {
			render[k] = Instantiate(itemType[type], transform.position, Quaternion.identity) as GameObject;
			render[k].name = "Render";
			render[k].transform.parent = transform;
			render[k].SetActive(false);
			// Every 10 renders the next item type prefab is used.
			if ((k + 1) % 10 == 0) type++;
		}



	}


	/// <summary>
	/// Takes a free base and a free render of _type; if either pool is exhausted nothing spawns.
	/// </summary>
	public void Use(Vector3 _pos, int _type) {
		// allItem = 아이템 베이스
		for (int k = 0; k < allItem.Length; k++) {
			if (allItem[k].activeSelf) continue;            

			// _type must be below typeNum or the render index runs past the array.
			int num = _type * 10;

			// render = 아이템 이미지
			for (int a = num; a < num + 10; a++) {
				if (render[a].activeSelf) continue;

				// 아이템 베이스 출력
				allItem[k].SetActive(true);

				// 아이템 이미지 출력
				render[a].SetActive(true);

				// 아이템 이미지를 아이템 베이스의 자식으로
				render[a].transform.parent = allItem[k].transform;

				// 아이템 베이스와 이미지 의 좌표 정하기
				allItem[k].transform.position = _pos;
				render[a].transform.position = _pos;

				allItem[k].GetComponent<ItemBase>().lifeFlag = true;
				allItem[k].GetComponent<ItemBase>().onHit = false;
				allItem[k].GetComponent<ItemBase>().type = _type;
				allItem[k].GetComponent<ItemBase>().im = gameObject;

				// 히어로 탐색 추가
				allItem[k].GetComponent<ItemBase>().hero = gun.transform;

				return;
			}
		}

	}





	void Update () {
		for (int k = 0; k < allItem.Length; k++) {
			if (!allItem[k].activeSelf) continue;
			if (!allItem[k].GetComponent<ItemBase>().lifeFlag) {
				// 라이프 플래그가 거짓일때 없애기.
				Transform Child = allItem[k].transform.FindChild("Render");
				// The render goes back under the manager so it can be reused by any base.
				Child.parent = transform;
				Child.gameObject.SetActive(false);
				allItem[k].SetActive(false); 
			}
		}

		// 인벤토리의 값이 비어있지 않을 경우 체크를 올린다
		for (int i = 0; i < invenState.Length; i++) {
			// check is a per-frame counter; it is reset to 0 on both branches below.
			if (invenState[i] != -1) check++;
		}

		// 인벤토리가 가득찬상태이면 justPass / 아니면 넘기기
		if (check != 3) {
			fullInven = false;
			check = 0;
		}
		else {
			fullInven = true;
			check = 0;
		}
	}



	/// <summary>
	/// When full, drops the item in slot 0 and moves slots 1 and 2 left, freeing slot 2.
	/// </summary>
	void FullInven() {
		for (int i = 0; i < 3; i++) {
			// i가 0번째일때
			if (i == 0) {
				// Slot 0's image is detached and hidden, returning it to the image pool.
				Transform Child = invenButton[i].transform.FindChild("Image");
				Child.parent = GameObject.Find("Inventory").transform;
				Child.gameObject.SetActive(false);
			}
			// i가 0번째가 아닐때
			else {
				Transform Child = invenButton[i].transform.FindChild("Image");
				Child.parent = invenButton[i - 1].transform;
				Child.localPosition = Vector3.zero;

				// The slot value moves along with its image so they stay paired.
				invenState[i-1] = invenState[i];
			}
		}
		invenState[2] = -1;
	}

	public void LootItem(int _type) {
		// 인벤토리가 가득 찼을때
		if (fullInven) FullInven();

		for (int i = 0; i < invenState.Length; i++) {
			// i번째가 빈상태일때
			if (invenState[i] != -1) continue;
			// i번째가 _type인 아이템으로 대체.
			invenState[i] = _type;
			// 해당하는 아이템 이미지 첨부
			int firstImage = _type * 4;

			for (int k = firstImage; k < firstImage + 4; k++) {
				// 기존 이미지가 켜져 있을 시 건너뜀.
				if (allImage[k].gameObject.activeSelf) continue;
				// 이미지 오브젝트 활성화.
				allImage[k].gameObject.SetActive(true);
				// 버튼의 바로 아래 종속시키기.
				allImage[k].transform.parent = invenButton[i].transform;
				// 버튼의 종속점 기준 가운데로 이미지 위치 맞추기.
				allImage[k].transform.localPosition = Vector3.zero;

				return;
			}
		}
	}

	public void UseItem(int _type) {
		// Types: 0 shotgun rounds, 1 ten seconds off the countdown, 2 heal 30 HP, 3 rifle rounds;
		// -1 does nothing.
		if (_type == 0) gun.ShotGunMegazineBullet += 6;
		if (_type == 1) hp.gameTime -= 10;
		if (_type == 2) hp.HP += 30;
		if (_type == 3) gun.RifleMegazineBullet += 30;
	}



	public void Button1() {
		// 베이스 클릭시 아이템 사용
		UseItem(invenState[0]);
		// 사용후 그 버튼에 오는 인벤토리 값을 -1로 대체
		invenState[0] = -1;
		// 버튼에 종속시킨 이미지 위치 오브젝트 안 그 이미지를 끄지않고 끄자.
		// 이미지 갖고있는 디폴트 오브젝트에 다시 종속시키기
		Transform Child = invenButton[0].transform.FindChild("Image");
		// An empty slot has no image to put back.
		if (Child == null) return;
		Child.parent = GameObject.Find("Inventory").transform;

		// 이미지 끄자.
		Child.gameObject.SetActive(false);
	}

	public void Button2() {
		UseItem(invenState[1]);
		invenState[1] = -1;

		Transform Child = invenButton[1].transform.FindChild("Image");
		if (Child == null) return;
		Child.parent = GameObject.Find("Inventory").transform;
		Child.gameObject.SetActive(false);
	}

	public void Button3() {
		UseItem(invenState[2]);
		invenState[2] = -1;

		Transform Child = invenButton[2].transform.FindChild("Image");
		if (Child == null) return;
		Child.parent = GameObject.Find("Inventory").transform;
		Child.gameObject.SetActive(false);
	}
}
