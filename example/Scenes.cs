/*
 * Builds the three levels in code in place of scene files and registers each builder with Player
 * under its level name, so Register must run before any level is loaded, as Program.Start does
 * before loading Logo. Every object comes from Make, which names and places it, and the Sprite,
 * Button and Panel helpers stack on it: a texture named after the object, then a box collider, or
 * an inactive full-screen sheet. Menu and Game share Common for the camera, the screen fitter and
 * the audio; Logo gets only the camera.
 */
using UnityEngine;

/// <summary>
/// The three levels, as the editor's scenes would hold them: each builder makes the objects that the
/// scripts use and sets their public fields as the inspector would. Textures and clips are blank
/// placeholders named after what they show. The camera sees 800 x 1280 units around the origin;
/// buttons sit at z -10, the medkit at -7, zombies at -5 and the road at 4.
/// </summary>
public static class Scenes {

	/// <summary>
	/// These names are the ones passed to Application.LoadLevel and read back through
	/// GameManager.current_scene, as the tests do with "Menu" and "Game".
	/// </summary>
	public static void Register () {
		Player.Register ("Logo", Logo);
		Player.Register ("Menu", Menu);
		Player.Register ("Game", Game);
	}

	static void Logo () {
		Camera ();
		// The logo's Renderer starts without a texture; LogoChanger is handed the two it shows,
		// which the tests expect to see as Logo1 and then Logo2.
		var logo = Make ("Logo", null, 0, 0, 0);
		logo.AddComponent<Renderer> ();
		logo.AddComponent<LogoChanger> ().logotip = new Texture2D[] { Tex ("Logo1"), Tex ("Logo2") };
	}

	static void Menu () {
		Common ();
		var menu = Make ("MenuScene", null, 0, 0, 0).AddComponent<MenuScene> ();
		// The camera's half-height is 640, so a 120 x 120 button at (300, 560) covers x 240 to 360
		// and y 500 to 620, inside the top right corner of the view.
		menu.btn_sound = Button ("BtnSound", null, 300, 560, 120, 120);
		menu.btn_guide = Button ("BtnGuide", null, 0, 200, 400, 120);
		menu.btn_play = Button ("BtnPlay", null, 0, 0, 400, 120);
		menu.btn_credits = Button ("BtnCredits", null, 0, -200, 400, 120);
		menu.guide_panel = Panel ("GuidePanel");
		// Buttons on a panel are its children, so they go inactive with it, and Program.Tap skips
		// objects that are not active in the hierarchy.
		menu.btn_guide_ok = Button ("BtnGuideOk", menu.guide_panel, 0, -400, 200, 100);
		menu.credits_panel = Panel ("CreditsPanel");
		menu.btn_credits_ok = Button ("BtnCreditsOk", menu.credits_panel, 0, -400, 200, 100);
		menu.exit_panel = Panel ("ExitPanel");
		menu.btn_exit_ok = Button ("BtnExitOk", menu.exit_panel, -150, -400, 200, 100);
		menu.btn_exit_no = Button ("BtnExitNo", menu.exit_panel, 150, -400, 200, 100);
		menu.loading_panel = Panel ("LoadingPanel");
		// The red bar starts at x -340 on the loading panel; the tests expect its x to grow while
		// the level loads.
		menu.red = Sprite ("Red", menu.loading_panel, -340, -500, -9);
		menu.score = Make ("Score", null, 0, 500, -9).AddComponent<TextMesh> ();
	}

	static void Game () {
		Common ();
		var scene = Make ("GameScene", null, 0, 0, 0).AddComponent<GameScene> ();
		scene.ready_panel = Panel ("ReadyPanel");
		// Of all the panels only the ready panel is switched on here, so the Game level opens with
		// it showing and the round paused.
		scene.ready_panel.SetActive (true);
		scene.btn_ready_ok = Button ("BtnReadyOk", scene.ready_panel, -150, -300, 200, 100);
		scene.btn_ready_no = Button ("BtnReadyNo", scene.ready_panel, 150, -300, 200, 100);
		scene.btn_pause = Button ("BtnPause", null, -300, 560, 120, 120);
		scene.pause_panel = Panel ("PausePanel");
		scene.btn_pause_resume = Button ("BtnPauseResume", scene.pause_panel, 0, 200, 300, 100);
		scene.btn_pause_exit = Button ("BtnPauseExit", scene.pause_panel, 0, 0, 300, 100);
		scene.btn_pause_reset = Button ("BtnPauseReset", scene.pause_panel, 0, -200, 300, 100);
		scene.lose_panel = Panel ("LosePanel");
		scene.btn_lose_yes = Button ("BtnLoseYes", scene.lose_panel, -150, -300, 200, 100);
		scene.btn_lose_no = Button ("BtnLoseNo", scene.lose_panel, 150, -300, 200, 100);
		scene.btn_sound = Button ("BtnSound", null, 300, 560, 120, 120);
		scene.loading_panel = Panel ("LoadingPanel");
		scene.red = Sprite ("Red", scene.loading_panel, -340, -500, -9);
		// This TextMesh is named Score like the menu's one, and the tests read the current score
		// from it during a round.
		scene.record = Make ("Score", null, 0, 560, -9).AddComponent<TextMesh> ();

		// Zombie templates, parked below the screen; the forms with an even number zigzag.
		var incubator = Make ("Incubator", null, 0, -600, 0);
		incubator.AddComponent<Incubator> ();
		for (int n = 1; n <= 8; n++) {
			// Each form is placed at y -3000, far below the view's bottom edge at -640, so
			// Program.Tap never finds a template on screen.
			var zombie = Make ("Zombie" + n, incubator, 0, -3000, 0).AddComponent<Zombie> ();
			zombie.body = Sprite ("body", zombie.gameObject, 0, -3000, -5);
			// The collider goes on the body child, which is the object the tests tap by the name
			// "body".
			zombie.body.AddComponent<BoxCollider> ().size = new Vector3 (80, 120, 1);
			zombie.die = Sprite ("die", zombie.gameObject, 0, -3000, -5);
			// Each form gets two textures, a and b; the tests expect a walking zombie's body to
			// show both in turn.
			zombie.car_tex = new Texture2D[] { Tex ("zombie" + n + "a"), Tex ("zombie" + n + "b") };
			if (n % 2 == 0)
				zombie.path = Zombie.diraction.zigzag;
		}

		// The road's collider covers the whole 800 x 1280 view, so every screen point has
		// something under it; the tests tap it to make a miss.
		var road = Sprite ("road", null, 0, 0, 4);
		road.AddComponent<BoxCollider> ().size = new Vector3 (800, 1280, 1);
		road.AddComponent<Road> ();
		var background = Sprite ("Background", null, 0, 1, 5).AddComponent<test> ();
		// The background has no parent, so its local position equals the (0, 1, 5) just set.
		background.vec = background.transform.localPosition;
		background.tex0 = Tex ("Background6");
		background.tex1 = Tex ("Background12");
		background.tex2 = Tex ("Background19");
		// The bridge sits on the background at the same spot and starts inactive; the tests expect
		// it to appear once the wave reaches 6.
		background.Mostik = Sprite ("Most", background.gameObject, 0, 1, 5);
		background.Mostik.AddComponent<Most> ();
		background.Mostik.SetActive (false);

		// The medkit starts at y 800, above the top edge at 640, out of view.
		var medkit = Sprite ("MedKit", null, 0, 800, -7);
		medkit.AddComponent<BoxCollider> ().size = new Vector3 (100, 100, 1);
		medkit.AddComponent<MedKit> ();
		var shooter = Make ("Shooter", null, 0, 0, 0).AddComponent<Shooter> ();
		shooter.boom = Sprite ("boom", shooter.gameObject, 0, 0, -8);
		shooter.shoot = Sprite ("shoot", shooter.gameObject, 0, 450, -8);
		var svetofor = Make ("Svetofor", null, 0, 0, 0).AddComponent<Svetofor> ();
		// The three lights are stacked at the same spot; the tests expect orange shown and green
		// hidden after a life is lost.
		svetofor.green = Sprite ("green", svetofor.gameObject, 340, 420, -8);
		svetofor.orange = Sprite ("orange", svetofor.gameObject, 340, 420, -8);
		svetofor.red = Sprite ("red", svetofor.gameObject, 340, 420, -8);
		// The splash is made without a parent, so it is not a child of the Blood object that
		// switches it.
		Make ("Blood", null, 0, 0, 0).AddComponent<Blood> ().blood = Sprite ("splash", null, 0, 300, -8);
	}

	static void Camera () {
		// An orthographic size of 640 is half the view's height, so y runs from -640 to 640; the
		// camera's z of -20 puts it in front of every object built here.
		Make ("Main Camera", null, 0, 0, -20).AddComponent<UnityEngine.Camera> ().orthographicSize = 640;
	}

	static void Common () {
		Camera ();
		Make ("MainContainer", null, 0, 0, 0).AddComponent<MainContainer> ();
		var sound = Make ("AudioManager", null, 0, 0, 0);
		// AudioManager plays through the object's AudioSource, so that component is added with it
		// on the same object.
		sound.AddComponent<AudioSource> ();
		var manager = sound.AddComponent<AudioManager> ();
		manager.click = new AudioClip { name = "click" };
		manager.shoot = new AudioClip { name = "shoot" };
		manager.medkit = new AudioClip { name = "medkit" };
		// The clip for hit_car is named "hit", the name the tests look for in the output.
		manager.hit_car = new AudioClip { name = "hit" };
	}

	/// <summary>
	/// The position is set as a world position, so children are given absolute coordinates: a
	/// zombie body at (0, -3000, -5) sits at its parent's x and y.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x, float y, float z) {
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	static GameObject Sprite (string name, GameObject parent, float x, float y, float z) {
		var go = Make (name, parent, x, y, z);
		// Each sprite's texture is named after its object, which is the name Program.Show prints
		// for it.
		go.AddComponent<Renderer> ().material.mainTexture = Tex (name);
		return go;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, float width, float height) {
		// Buttons all sit at z -10, nearer the camera than panels at -9 and every other sprite;
		// the collider size is in world units with a depth of 1.
		var go = Sprite (name, parent, x, y, -10);
		go.AddComponent<BoxCollider> ().size = new Vector3 (width, height, 1);
		return go;
	}

	static GameObject Panel (string name) {
		// Panels are inactive full-screen sheets at the origin with no collider; the scene scripts
		// show them.
		var go = Sprite (name, null, 0, 0, -9);
		go.SetActive (false);
		return go;
	}

	static Texture2D Tex (string name) {
		return new Texture2D { name = name };
	}
}
