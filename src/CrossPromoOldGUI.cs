/*
 * Shows a clickable panel that promotes another game. ProcessGames picks one XML node by a random
 * id, setThumb downloads that node's thumbnail, and OnGUI draws the panel once the download is
 * done, unless hide is set or Utility reports loading.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;

public class CrossPromoOldGUI : MonoBehaviour
{

	public string crossPromoXMLUrlIOS = "http://promo.example/games/promolist.xml";
	public string crossPromoXMLUrlWeb = "http://promo.example/games/promolist.xml";
	public string crossPromoXMLUrlAndroid = "http://promo.example/games/promolist.xml";
	public static CrossPromoOldGUI instance;
	public bool hide;
	private int id;
	private string promoText;
	private string thumbURL;
	private string link;
	public Texture2D background;
	public GUISkin gS;
	private bool loaded;
	private Texture2D image;
	private string text;

	void Awake()
	{
		instance = this;
	}

	private Utility util;

	// Use this for initialization
	IEnumerator Start()
	{
		hide = true;
		hide = false;
		yield return null;
		WWW www = new WWW(crossPromoXMLUrlAndroid);
		yield return www;
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(www.text);
		ProcessGames(xml.DocumentElement.ChildNodes);
	}

	void ProcessGames(XmlNodeList nodes)
	{
		// Flooring a value from 1.0 up to just under 3.99 gives id 1, 2 or 3; for example 2.7
		// selects the node with id 2.
		double randomId = Math.Floor (UnityEngine.Random.Range (1.0f, 3.99f));

		foreach (XmlNode node in nodes) {

			if (randomId == Convert.ToInt16 (node.Attributes.GetNamedItem ("id").Value)) {
				promoText = node.SelectSingleNode ("promoText").InnerText;
				thumbURL = node.SelectSingleNode ("thumbURL").InnerText;
				link = node.SelectSingleNode ("Link").InnerText;
				text = promoText;
				StartCoroutine ("setThumb");
			}
		
		}

	}

	
	IEnumerator setThumb()
	{
		
		WWW www = new WWW(thumbURL);
		yield return www;
		image = www.texture;
		// Set only after the download finishes, so OnGUI waits for the thumbnail before it draws
		// the panel.
		loaded = true;
	}

	void OnGUI()
	{
		if(Utility.instance != null && !Utility.instance.loading  && loaded &&!hide)
		{
			GUI.skin = gS;
			GUI.skin.label.fontSize = (int)(0.0225f * Screen.width);
			Rect rect = new Rect(Screen.width * 0.02f,Screen.height * 0.40f , Screen.width * 0.25f ,Screen.width * 0.3f);
			
			// An invisible button covers the whole panel, so a click anywhere opens the link; the
			// background drawn next lies on top of it.
			if(GUI.Button(rect, string.Empty))
			{
				Application.OpenURL(link);
			}
			
			GUI.DrawTexture(rect,background);
			
			// On a screen 1000 pixels wide, the 250 by 300 panel holds a 200 by 50 text box inset
			// by 25 and 20, then a 200 by 200 image below it.
			rect.x += Screen.width * 0.025f;
			rect.y += Screen.width * 0.02f;
			rect.height = Screen.width * 0.05f;
			rect.width = Screen.width * 0.2f;

			OutlinedText(rect,text);
			
			rect.y +=  Screen.width * 0.05f;
			rect.height = rect.width;
			GUI.DrawTexture(rect,image);
			
		}
	}

	public void OutlinedText(Rect r, string text)
	{
		DrawOutline(r, text);
		Color oldColor = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r, text);
		GUI.skin.label.normal.textColor = oldColor;
	}

	/// <summary>
	/// Four labels in the skin's colour, each shifted one pixel left, right, up or down, form the
	/// outline that OutlinedText then covers with white text.
	/// </summary>
	public void DrawOutline(Rect r, string text)
	{
		int outlineWidth = 1;
		r.x -= outlineWidth;
		GUI.Label(r, text);
		r.x += outlineWidth * 2;
		GUI.Label(r, text);
		r.x -= outlineWidth;
		r.y -= outlineWidth;
		GUI.Label(r, text);
		r.y += outlineWidth * 2;
		GUI.Label(r, text);
	}
}
