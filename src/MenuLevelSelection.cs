/*
 * Level-select grid of ten buttons over a background texture. Unlock progress comes from the
 * "level" PlayerPrefs key. Unlocked buttons load "Level i" through Utility, and locked ones show a
 * smaller disabled lock icon. More Games and Back sit at the bottom.
 */
using UnityEngine;

public class MenuLevelSelection : Menu {

	public Texture2D lockedLevel, level, levelSelect;
	
	public override void Start() {
		base.Start();
		lockedLevel = Resources.Load("LockedLevel", typeof(Texture2D)) as Texture2D;
		level = Resources.Load("Level", typeof(Texture2D)) as Texture2D;
		levelSelect = Resources.Load("LevelSelect", typeof(Texture2D)) as Texture2D;
	}
	
	public override void OnGUI() {
		base.OnGUI();

		GUI.skin.label.fontSize = (int)(0.045f * Screen.width);
		var initialX = (int)(relWidth * 3.35f);
		var x = initialX;
		var y = (int)(relHeight * 2.75f);

		// PlayerPrefs returns 0 when the key is missing, so level starts at 1. A stored 3 gives 4,
		// which unlocks buttons 1 to 4.
		var level = PlayerPrefs.GetInt("level") + 1;
		
		var r = new Rect(relWidth * 2.5f, relHeight * 0.25f, relWidth * 7, relWidth * 4.8f);
		GUI.DrawTexture(r, levelSelect);
		r = new Rect(x, y, relWidth * 0.75f, relWidth * 0.75f);
		GUI.skin.button.fontSize = (int)(0.045f * Screen.width);

		//drawing and displaying level buttons
		for(int i = 1; i <= 10; i++) {
			// Button 1 is unlocked even when the stored value is below zero.
			if(i == 1 || level >= i) {
				//unlocked
				DrawOutline(r, string.Empty + i);
				if(GUI.Button(r, string.Empty + i)) {
					Utility.instance.LoadLevel("Level " + i);
				}
			} else {
				//locked
				r.x += relWidth * 0.2f;
				r.y += relWidth * 0.175f;
				var w = relWidth * 0.5f;
				r.height = w;
				r.width = w;
				GUI.DrawTexture(r, lockedLevel);
				// With GUI disabled the button cannot be clicked, so the load inside the branch
				// does not run.
				GUI.enabled = false;
				DrawOutline(r, string.Empty);
				if(GUI.Button(r, string.Empty)) {
					Utility.instance.LoadLevel("Level " + i);
				}
				GUI.enabled = true;
				r.x -= relWidth * 0.2f;
				r.y -= relWidth * 0.175f;
			}

			//moves x down and to new row if x goes out of bounds
			r.x += (int)(relWidth * 1.1f);
			if(r.x >= relWidth * 8) {
				r.x = (int)(relWidth * 3.35f);
				r.y += relHeight * 2.25f;
			}
		}

		GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
		GUI.skin.button.fontSize = (int)(fontSize * Screen.width);
		r.x = relWidth * 4;
		r.y = relHeight * 8;
		r.width = buttonWidth;
		r.height = buttonHeight;
		//more games button
		MoreGamesButton(r);

		r.x += relWidth * 2;
		BackButton(r);
	}

}
