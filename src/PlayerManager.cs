/*
 * A coroutine that checks once a frame for a press of the first mouse button, then switches to the
 * menu through Manager.
 */
using System.Collections;
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	private Manager manager;

	void Awake(){
		manager = GameObject.Find ("Manager").GetComponent<Manager> ();
	}

	//タイトルでタップを待ってメニューへ
	public IEnumerator ReadyCount(){
		while (!Input.GetMouseButtonDown (0)) {
			yield return null;
		}
		manager.SceneChangeMenuBtn ();
	}
}
