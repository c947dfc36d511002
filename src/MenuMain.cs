/*
 * Title screen with two modes switched by showCredit. The normal mode draws the logo, a small
 * Credit button in the bottom-right corner, a Play, More Games and Quit column, and the free-game
 * icon. Credit mode shows the music attribution and licence as buttons that open web pages, plus
 * Back. Switching modes also sets hide on the CrossPromoOldGUI singleton, so its overlay is hidden
 * while the credits show.
 */
using UnityEngine;

public class MenuMain : Menu {

	bool showCredit;
	Texture2D credit;
	CrossPromoOldGUI crossPromo;

	public override void Start() {
		base.Start();

		// Resets time to normal so a pause left by an earlier screen, such as the controls
		// screen's timeScale 0, doesn't carry into the menu.
		Time.timeScale = 1;
		credit = Resources.Load("Credit", typeof(Texture2D)) as Texture2D;
		crossPromo = CrossPromoOldGUI.instance;
	}

	public override void OnGUI() {
		base.OnGUI();

		if(!showCredit) {
			//draw logo
			GUI.DrawTexture(new Rect(relWidth * 2, relHeight * 0.75f, relWidth * 6, relWidth * 1.44f), logo);

			GUI.skin.label.fontSize = (int)(0.02f * Screen.width);
			GUI.skin.button.fontSize = (int)(0.02f * Screen.width);

			//[C] button
			var r = new Rect(Screen.width - buttonWidth / 2, Screen.height - buttonHeight / 2, buttonWidth / 2, buttonHeight / 2);
			GUI.DrawTexture(r, button);
			DrawOutline(r, "Credit");
			if( GUI.Button(r, "Credit") ) {
				showCredit = true;
				crossPromo.hide = true;
			}

			// The colour and base font sizes are restored after the smaller credit button.
			GUI.skin.label.normal.textColor = Color.black;
			GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
			GUI.skin.button.fontSize = (int)(fontSize * Screen.width);
			
			//play button
			float x = relWidth * 3, 
			y = relHeight * 4.5f;
			
			var r2 = new Rect(x, y, buttonWidth, buttonHeight);
			PlayButton(r2);
			
			//more game button
			r2.y += buttonSpacing;
			MoreGamesButton(r2);
			
			r2.y += buttonSpacing;
			
			//quit button
			QuitButton(r2);
			
			DrawFreeGame(new Rect(relWidth * 0.5f, relHeight * 4.5f, relWidth * 2, relWidth * 2.05f));
		} else {
			var r2 = new Rect(relWidth * 2, relHeight, relWidth * 6, relWidth * 4.19f);
			r2 = new Rect(relWidth * 2, relHeight * 1.1f, relWidth * 6, relHeight);
			// The header is drawn top-aligned, and alignment is set back to MiddleCenter right
			// after.
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			DrawOutline(r2, "Music by:");
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(r2, "Music by:");
			GUI.skin.label.normal.textColor = Color.black;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;

			r2 = new Rect(relWidth * 2.25f, relHeight * 2.5f, buttonWidth * 2.75f, buttonHeight * 2);

			// The label size is saved before the smaller attribution fonts, and both label and
			// button are set back to it afterwards.
			var oldFontSize = GUI.skin.label.fontSize;
			GUI.skin.label.fontSize = (int)(0.0225f * Screen.width);
			GUI.skin.button.fontSize = (int)(0.0225f * Screen.width);

			GUI.DrawTexture(r2, button);
			DrawOutline(r2, "Easy Lemon (60 Second) - Kevin MacLeod\nwww.incompetech.com");
			// Clicking the two-line attribution caption opens the music source site.
			if(GUI.Button(r2, "Easy Lemon (60 Second) - Kevin MacLeod\nwww.incompetech.com")) {
				Application.OpenURL("http://incompetech.com");
			}

			r2 = new Rect(relWidth * 2.25f, relHeight * 5, buttonWidth * 2.75f, buttonHeight * 2);
			GUI.DrawTexture(r2, button);
			DrawOutline(r2, "Licensed under Creative Commons: \nBy Attribution 3.0");
			if(GUI.Button(r2, "Licensed under Creative Commons: \nBy Attribution 3.0")) {
				Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
			}

			GUI.skin.label.fontSize = oldFontSize;
			GUI.skin.button.fontSize = oldFontSize;

			r2 = new Rect(relWidth * 4, relHeight * 8, buttonWidth, buttonHeight);
			GUI.DrawTexture(r2, button);
			DrawOutline(r2, "Back");
			if(GUI.Button(r2, "Back")) {
				// Back returns to the normal view and lets the cross-promo overlay show again.
				showCredit = false;
				crossPromo.hide = false;
			}
		}
	}
}
