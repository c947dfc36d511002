/*
 * On-screen up and down buttons. x and width are fractions of screen width, and input is set each
 * frame to 1, -1 or 0 from touches. Drawing uses GUI coordinates, with y measured down from the
 * top, while touches use y up from the bottom, so the hit rectangles are flipped vertically.
 */
using UnityEngine;

public class UpDown : MonoBehaviour {

	public float x, y, width;
	public Texture2D up, down;
	
	float xC, yC;
	public float widthC;

	public float input;

	Rect rUp, rDown;

	// Use this for initialization
	void Start () {
		widthC = Screen.width * width;
		xC = Screen.width * x;

		// At 1280x720 with width 0.1, widthC is 128 and yC is 336. That gives rUp y 256, whose
		// touch band 256 to 384 is GUI y 336 to 464, where up is drawn; rDown y 0 matches the down
		// image at GUI y 592.
		yC = Screen.height - widthC * 3;
		rUp = new Rect(xC, Screen.height - (yC + widthC), widthC, widthC);
		rDown = new Rect(xC, Screen.height - (yC + widthC * 3), widthC, widthC);

	}
	
	// Update is called once per frame
	void Update () {

		input = 0;
		if(Time.timeScale != 0) {
			// When several touches hit, the last one checked sets input.
			foreach(Touch t in Input.touches) {
				if(Contains(t.position, rUp)) {
					input = 1;
				} else if(Contains(t.position, rDown)) {
					input = -1;
				}
			}
		}

	}

	bool Contains(Vector2 v, Rect r) {
		// The comparisons are strict, so touches exactly on an edge miss.
		return v.x > r.x && v.x < r.x + r.width && v.y > r.y && v.y < r.y + r.height;
	}

	void OnGUI() {
		if(Time.timeScale != 0) {
			GUI.DrawTexture(new Rect(xC, yC, widthC, widthC), up);
			GUI.DrawTexture(new Rect(xC, yC + widthC * 2, widthC, widthC), down);
		}
	}
}
