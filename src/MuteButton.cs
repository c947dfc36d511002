/*
 * Lives on the persistent music object, where Menu.Start reads amazonAppStore. It draws a mute
 * toggle at the top right while Utility isn't loading, switching the AudioSource volume between 0
 * and 0.4 and swapping the icon. The back key quits from scene 0 and otherwise loads scene 0.
 * Start also keeps the screen awake.
 */
using UnityEngine;

public class MuteButton : Menu {

	public bool amazonAppStore;
	/// <summary>
	/// A true value here means muted.
	/// </summary>
	bool sound;
	public Texture2D buttonMute, buttonUnmute;
	Texture2D tex;

	public override void Start () {
		base.Start();

		buttonMute = Resources.Load("Sound", typeof(Texture2D)) as Texture2D;
		buttonUnmute = Resources.Load("NoSound", typeof(Texture2D)) as Texture2D;
		tex = buttonMute;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update() {
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			if(Application.loadedLevel == 0) {
				Application.Quit();
			} else {
				// Loads directly rather than through Utility, so the loading flag and overlay are
				// not set for this load.
				Application.LoadLevel(0);
			}
		}
	}
	
	public override void OnGUI() {
		base.OnGUI();

		if(!util.loading) {
			//draw mute button
			GUI.DrawTexture(new Rect(Screen.width - relWidth * 0.5f - 10, 10, relWidth * 0.5f, relWidth * 0.5f), tex);
			// A zero alpha hides the button so only the icon shows while clicks still register;
			// alpha is restored after.
			GUI.color = new Color(1, 1, 1, 0f);
			if( GUI.Button(new Rect(Screen.width - relWidth * 0.5f - 10, 10, relWidth * 0.5f, relWidth * 0.5f), string.Empty) ) {
				sound = !sound;
				if(sound) {
					this.GetComponent<AudioSource>().volume = 0;
					tex = buttonUnmute;
				} else {
					this.GetComponent<AudioSource>().volume = 0.4f;
					tex = buttonMute;
				}
			}
			GUI.color = new Color(1, 1, 1, 1f);

			GUI.skin = gS;
		}
	}
}
