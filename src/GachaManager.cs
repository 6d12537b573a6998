/*
 * Puts its instance in a static field on Awake, and shows one page of the gacha screen by hiding
 * every other child.
 */
using UnityEngine;

public class GachaManager : MonoBehaviour {

	public static GachaManager gachaMg;

	void Awake(){
		gachaMg = this;
	}

	//ガチャ画面のページを開く
	public void GachaInit(int page){
		int i = 0;
		foreach (Transform child in GameObject.Find ("GachaScene").transform) {
			child.gameObject.SetActive (i == page);
			i++;
		}
	}
}
