/*
 * In-game overlay with More Games at the top left, a reload icon below it, and the shots count at
 * the top centre. The count comes from outside through SetShotsLeft.
 */
using UnityEngine;

public class MenuIngame : Menu {

	Texture2D reloadTex;

	public override void Start() {
		base.Start();
		reloadTex = Resources.Load("Reload", typeof(Texture2D)) as Texture2D;
	}

	public int shotsLeft;

	public override void OnGUI() {
		base.OnGUI();

		//more games button
		var r = new Rect(0, 0, buttonWidth, buttonHeight);
		MoreGamesButton(r);

		r = new Rect(10, buttonHeight + 20, relWidth * 0.5f, relWidth * 0.5f);
		GUI.DrawTexture(r, reloadTex);
		if( GUI.Button(r, string.Empty) ) {

			// The flag is set before the reload because Utility reads it in OnLevelWasLoaded to
			// show an interstitial after the scene loads.
			util.showAdAfterNextLoad = true;
			util.LoadLevel(Application.loadedLevel);
		}

		r = new Rect(relWidth * 4, 0, relWidth * 2, relHeight);

		GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
		OutlinedText(r, "Shots left: " + shotsLeft);
	}

	public void SetShotsLeft(int i) {
		shotsLeft = i;
	}
}
