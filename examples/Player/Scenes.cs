/*
 * What the engine's scene and prefab files would hold, registered with the Host: just the objects
 * and inspector values that the scripts look up or read. Textures are blank placeholders.
 */
using UnityEngine;

/// <summary>
/// Builds the game's content in code: prefabs that Instantiate copies by rerunning their build, and
/// scenes whose build runs each time the Host loads their index.
/// </summary>
public static class Scenes
{
	public static void Register(string promoListUrl)
	{
		Host.Prefab("Music", g => {
			g.AddComponent<AudioSource>().volume = 0.4f;
			g.AddComponent<Utility>().loadingTexture = Blank("Loading");
			g.AddComponent<MuteButton>().amazonAppStore = false;
		});
		Host.Prefab("CrossPromo", g => {
			var promo = g.AddComponent<CrossPromoOldGUI>();
			promo.background = Blank("PromoBackground");
			// No prefab is named PromoSkin, so this loads a new blank GUISkin.
			promo.gS = (GUISkin)Resources.Load("PromoSkin", typeof(GUISkin));
			promo.crossPromoXMLUrlAndroid = promoListUrl;
		});
		Host.Scene("MainMenu", () => {
			new GameObject("Menu").AddComponent<MenuMain>();
			Object.Instantiate(Resources.Load("CrossPromo", typeof(GameObject)));
		});
		// MainMenu took index 0, so "Level i" sits at index i.
		for(int i = 1; i <= 10; i++)
		{
			// Copied from i because every lambda shares the loop's one i, which is 11 by the time
			// any scene is built.
			bool first = i == 1;
			Host.Scene("Level " + i, () => {
				var manager = new GameObject("GameManager");
				manager.AddComponent<DGameManager>().time = 60;
				manager.AddComponent<MenuHandler>();

				var car = new GameObject("Car") { tag = "car" };
				var camera = new GameObject("Camera");
				camera.transform.parent = car.transform;
				camera.AddComponent<SmoothFollow>();
				for(int c = 0; c < 3; c++)
					new GameObject("Coin") { tag = "Coin" };

				var controls = new GameObject("MobileControls");
				var joystick = controls.AddComponent<JoystickCS>();
				// Screen fractions: on 1000 by 600 the zone is 400,30 with side 200, so a touch at
				// 550,130 gives position 0.5,0.5.
				joystick.x = 0.4f; joystick.y = 0.05f; joystick.width = 0.2f;
				controls.AddComponent<CamControl>();
				controls.AddComponent<Shoot>();
				var leftRight = controls.AddComponent<LeftRight>();
				leftRight.x = 0.05f; leftRight.width = 0.1f;
				leftRight.left = Blank("ArrowLeft"); leftRight.right = Blank("ArrowRight");
				var upDown = controls.AddComponent<UpDown>();
				upDown.x = 0.85f; upDown.width = 0.1f;
				upDown.up = Blank("ArrowUp"); upDown.down = Blank("ArrowDown");

				// What the level's own spawners would make: the camera rig and the ball.
				new GameObject("CamControl(Clone)");
				new GameObject("ball(Clone)");
				var ground = new GameObject("Ground");
				ground.AddComponent<Renderer>();
				ground.AddComponent<TexturePan>();

				if(first)
				{
					var help = new GameObject("Controls").AddComponent<MenuControls>();
					help.left = Blank("ControlsLeft"); help.right = Blank("ControlsRight");
				}
			});
		}
	}

	/// <summary>
	/// No prefab has these names, so each gives a new empty Texture2D named after it, which is the
	/// name drawn textures report.
	/// </summary>
	static Texture2D Blank(string name)
	{
		return (Texture2D)Resources.Load(name, typeof(Texture2D));
	}
}
