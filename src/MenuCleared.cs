/*
 * Level-complete screen. While a later scene exists in build order it offers Next Level above Main
 * Menu; otherwise it offers only Main Menu. It also draws a large yellow title, More Games and the
 * free-game icon.
 */
using UnityEngine;

public class MenuCleared : Menu {

	public override void OnGUI() {
		base.OnGUI();
		
		float x = relWidth * 4, 
			y = relHeight * 3;
		
		var r = new Rect(x, y, buttonWidth, buttonHeight);
		string s;
		
		// Another scene follows only below the last build index; with 11 scenes, index 10 takes
		// the else branch.
		if( Application.loadedLevel < Application.levelCount - 1 ) {
			//next button
			GUI.DrawTexture(r, button);
			DrawOutline(r, "Next Level");
			if( GUI.Button(r, "Next Level") ) {
				Destroy(this);
				Utility.instance.LoadLevel(Application.loadedLevel + 1);
			}
			//main menu button
			r.y += buttonSpacing * 2;
			MainMenuButton(r);
			
			s = "Cleared Level " + Application.loadedLevel;
		} else  {
			//main menu button
			MainMenuButton(r);
			r.y += buttonSpacing * 2;
			
			s = "Cleared All Levels";
		}
		
		// The title uses a font of 5% of screen width, and both sizes are reset to the base size
		// afterwards.
		GUI.skin.label.fontSize = (int)(0.05f * Screen.width);
		DrawOutline(new Rect(relWidth * 1.5f, relHeight, relWidth * 7, relHeight * 1.5f), s);
		gS.label.normal.textColor = Color.yellow;
		GUI.Label(new Rect(relWidth * 1.5f, relHeight, relWidth * 7, relHeight * 1.5f), s);
		gS.label.normal.textColor = Color.black;
		GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
		GUI.skin.button.fontSize = (int)(fontSize * Screen.width);
		// Both branches leave r two spacings below the top slot, so stepping back one spacing puts
		// More Games in the middle slot.
		r.y -= buttonSpacing;
		MoreGamesButton(r);
		
		DrawFreeGame(new Rect(relWidth * 6.5f, relHeight * 3, relWidth * 2, relWidth * 2.05f));
	}
}
