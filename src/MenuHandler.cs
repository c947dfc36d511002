/*
 * Attaches or removes menu components on this GameObject; each Add call adds another component, so
 * repeated calls stack menus.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour {

	//cleared menu
	public void AddMenuCleared() {
		gameObject.AddComponent<MenuCleared>();
	}

	//gameover menu
	public void AddMenuGameOver() {
		gameObject.AddComponent<MenuGameOver>();
	}

	//ingame menu
	public void AddMenuIngame() {
		gameObject.AddComponent<MenuIngame>();
	}

	public void RemoveMenuIngame() {
		// Only the first MenuIngame found is destroyed.
		MenuIngame m = gameObject.GetComponent<MenuIngame>();
		if(m != null) {
			Destroy(m);
		}
	}
}
