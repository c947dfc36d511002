/*
 * Scrolls this object's main texture vertically every frame, moving scrollSpeed units for each
 * second of game time.
 */
using UnityEngine;

public class TexturePan : MonoBehaviour
{

	//Scroll object
	
    private Renderer rend;
    public float scrollSpeed = 1f;

	// Use this for initialization
	void Start ()
	{
		// Caches the renderer that Update uses.
		rend = GetComponent<Renderer>();

	}
	
	// Update is called once per frame
	void Update ()
	{
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(0,offset));
	}
}
