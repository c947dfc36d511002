/*
 * Game-over screen with an enlarged yellow title, then Retry, More Games and Main Menu in a
 * column, plus the free-game icon.
 */
using UnityEngine;

public class MenuGameOver : Menu {

	public override void OnGUI() {
		base.OnGUI();

		// Larger fonts are used for the title only and are reset to the base size after it.
		GUI.skin.button.fontSize = (int)(0.04f * Screen.width);
		GUI.skin.label.fontSize = (int)(0.07f * Screen.width);
		
		float x = relWidth * 2, 
			y = relHeight * 1;
		
		var r = new Rect(x, y, relWidth * 6, relHeight * 1.5f);
		DrawOutline(r, "Game Over!");
		gS.label.normal.textColor = Color.yellow;
		GUI.Label(r, "Game Over!");
		gS.label.normal.textColor = Color.black;
		GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
		GUI.skin.button.fontSize = (int)(fontSize * Screen.width);
		
		var bX = relWidth * 4f;
		var bY = relHeight * 3f;
		r.x = bX;
		r.y = bY;
		r.width = buttonWidth;
		r.height = buttonHeight;
		RetryButton(r);
		
		
		// Main Menu goes two spacings below Retry, then More Games steps back one spacing into the
		// gap.
		r.y += buttonSpacing * 2;
		MainMenuButton(r);
		
		r.y -= buttonSpacing;
		MoreGamesButton(r);
		
		DrawFreeGame(new Rect(relWidth * 6.5f, relHeight * 3, relWidth * 2, relWidth * 2.05f));
	}
}
