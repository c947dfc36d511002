/*
 * Each frame, sends the joystick's horizontal position as a message to the object named
 * CamControl(Clone). Until Setup runs, camControl stays null and Update does nothing.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	
	}

	private JoystickCS js;
	private GameObject camControl;

	public void Setup()
	{
		js = gameObject.GetComponent<JoystickCS>();
		camControl = GameObject.Find("CamControl(Clone)");
	}

	// Update is called once per frame
	void Update()
	{
	    if(camControl != null)
	    {
	        camControl.SendMessage("SetDeltaMouseX", js.position.x);
	    }
	}
}
