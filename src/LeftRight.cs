/*
 * Turns touches on two square on-screen zones into a steering value: -1 for left, 1 for right, and
 * 0 when neither zone is touched or time is paused.
 */
using UnityEngine;

public class LeftRight : MonoBehaviour
{

	
	public float x = 0;
	public float y = 0;
	public float width = 0;
	public Texture2D left;
	public Texture2D right;
	
	private float xC;
	private float yC;
	
	public float widthC;
	
	public float input;
	
	private Rect rLeft;
	private Rect rRight;
	
	void Start ()
	{
	
		widthC = Screen.width * width;
		
		xC = Screen.width * x ;
		yC = Screen.height - widthC * 2 ;
		
		// yC cancels out, so both squares sit widthC above the bottom in touch coordinates; for
		// example, width 0.1 on a 1000-wide screen gives 100-pixel squares with a 100-pixel gap
		// between them.
		rLeft = new Rect(xC,Screen.height - (yC+ widthC),widthC,widthC);
		rRight = new Rect(xC + widthC * 2 ,Screen.height - (yC + widthC),widthC,widthC);
		
		
		
	}
	
	
	public void Update()
	{
		
		input = 0;
		
		if(Time.timeScale != 0)
		
		{
		foreach(Touch touch in Input.touches)
		{
			if(Contains(touch.position,rLeft))
			{
				input = -1.0f;
			}
			else if(Contains(touch.position,rRight))
			{
				input = 1.0f;
			}
		}
		}
		
		
	}
	
	bool Contains(Vector2 v,Rect r)
	{
		return v.x > r.x && v.x < r.x + r.width && v.y > r.y && v.y < r.y + r.height;
	}
		
	void OnGUI()
	{
	if(Time.timeScale != 0)
	{
		if(DGameManager.instance != null && !DGameManager.instance.playing)
		{
			return;
		}
		GUI.DrawTexture(new Rect(xC, yC, widthC, widthC), left);
		GUI.DrawTexture(new Rect(xC + widthC * 2, yC, widthC, widthC), right);
	}
	}
}
