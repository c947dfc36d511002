/*
 * Turns each new joystick tap into one "Click" message to the ball object. The clicked latch
 * blocks repeats until tapCount drops back to 0. Setup fills js and inputControl, which Update
 * reads.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

	JoystickCS js;
	GameObject inputControl;

	void Start() {
	}

	public void Setup() {
		js = gameObject.GetComponent<JoystickCS>();
		inputControl = GameObject.Find("ball(Clone)");
	}
	
	bool clicked;
	void Update() {
		if(inputControl != null && js.tapCount > 0 && !clicked) {
			inputControl.SendMessage("Click");
			clicked = true;
		}
		
		if(js.tapCount == 0) {
			clicked = false;
		}
	}
}
