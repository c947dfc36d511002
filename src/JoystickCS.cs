/*
 * The touch joystick that CamControl and Shoot read: a square zone whose corner and side are set
 * by x, y and width as parts of the screen. position is the touch's place from the zone's centre,
 * -1 to 1 on each axis, and tapCount its tap count; both are 0 when no touch lies on the zone.
 */
using UnityEngine;

public class JoystickCS : MonoBehaviour
{

	public float x = 0;
	public float y = 0;
	public float width = 0;

	public Vector2 position;
	public int tapCount;

	private Rect zone;

	void Start ()
	{
		float widthC = Screen.width * width;
		zone = new Rect(Screen.width * x, Screen.height * y, widthC, widthC);
	}

	void Update ()
	{
		position = new Vector2();
		tapCount = 0;

		foreach(Touch touch in Input.touches)
		{
			Vector2 v = touch.position;
			if(v.x > zone.x && v.x < zone.x + zone.width && v.y > zone.y && v.y < zone.y + zone.height)
			{
				position = new Vector2((v.x - zone.x) / zone.width * 2 - 1, (v.y - zone.y) / zone.height * 2 - 1);
				tapCount = touch.tapCount;
			}
		}
	}
}
