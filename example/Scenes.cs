// The engine's part for KitiCat: each scene's objects, with the names, parents, children, layers and fields that the
// scripts look up, and the prefabs they create. Art is left out (blank placeholders); no scene file is rebuilt.
using System.Linq;
using Soomla.Store.KitiCatSoomla;
using UnityEngine;

/// <summary>
/// Register gives Host a builder for each scene index and name, and a factory for each prefab path;
/// the builders below create every object in code when they run.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Fifteen levels take scene indexes 4 to 18 and fill five theme pages of three in SelectLevel.
	/// </summary>
	public const int LevelCount = 15;
	static bool registered;

	public static void Register()
	{
		// Later calls return at once, so each scene and prefab is handed to Host only once.
		if (registered) return;
		registered = true;
		Host.Scene(0, "Intro", Intro);
		Host.Scene(1, "Menu", Menu);
		Host.Scene(2, "SelectLevel", SelectLevel);
		Host.Scene(3, "RatePage", RatePage);
		for (int i = 0; i < LevelCount; i++)
		{
			// A copy is made on each pass; otherwise the lambda would capture the shared loop
			// variable and every level would build with index 15.
			int index = i;
			// Level i is named by theme and slot: i = 4 gives scene 8, "lvl_2_2" (4 / 3 + 1 = 2, 4
			// % 3 + 1 = 2).
			Host.Scene(4 + i, "lvl_" + (i / 3 + 1) + "_" + (i % 3 + 1), () => Level(index));
		}
		Host.Prefab("PrefabTypes/FishScore", () => Obj("FishScore", null, 0, 0, 0, typeof(MeshRenderer), typeof(FishScoreMove)));
		Host.Prefab("PrefabTypes/FishBackScore", () => {
			GameObject go = Obj("FishBackScore", null, 0, 0, 0, typeof(MeshRenderer), typeof(FishScoreMove));
			go.GetComponent<FishScoreMove>().isBack = true;
			return go;
		});
		Host.Prefab("PrefabTypes/Checkpoint", () => {
			GameObject go = Obj("Checkpoint", null, 0, 0, 0, typeof(MeshRenderer));
			go.layer = LayerMask.NameToLayer("Checkpoint");
			go.AddComponent<BoxCollider>().size = new Vector3(1, 0.1f, 1);
			return go;
		});
		Host.Prefab("PrefabTypes/Barrel", () => Obj("Barrel", null, 0, 0, 0, typeof(MeshRenderer), typeof(Barrel)));
		Host.Prefab("PrefabTypes/Notron", () => Notron(null));
		Host.Prefab("PrefabTypes/PipesObstacle", () => Obj("PipesObstacle", null, 0, 0, 0, typeof(MeshRenderer), typeof(PipesObstacle), typeof(Dynamic)));
	}

	/// <summary>
	/// Creates an object and parents it, then places it relative to that parent, or to the world
	/// when there is none. It adds each component type in the given order by calling the generic
	/// AddComponent&lt;T&gt; through reflection.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		foreach (System.Type t in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
		return go;
	}

	// something to tap: a box on layer GUI
	static GameObject Item(string name, GameObject parent, float x, float y, float z, float w, float h, params System.Type[] components)
	{
		// MeshRenderer and BoxCollider are added ahead of the caller's components.
		GameObject go = Obj(name, parent, x, y, z, new[] { typeof(MeshRenderer), typeof(BoxCollider) }.Concat(components).ToArray());
		go.layer = LayerMask.NameToLayer("GUI");
		// The collider spans w by h and is 0.1 deep; a Button's, for example, is 1.2 by 0.5 by
		// 0.1.
		go.GetComponent<BoxCollider>().size = new Vector3(w, h, 0.1f);
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, params System.Type[] components)
	{
		// Buttons share one size, 1.2 by 0.5 at depth 0, and get ButtonAnim after their own
		// components.
		GameObject go = Item(name, parent, x, y, 0, 1.2f, 0.5f, components);
		go.AddComponent<ButtonAnim>();
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text)
	{
		TextMesh t = Obj(name, parent, x, y, z, typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static GameObject Camera(GameObject parent, float x, float y, float z)
	{
		return Obj("Camera", parent, x, y, z, typeof(Camera), typeof(AudioSource));
	}

	static GUIDocker Docker(GameObject parent, GameObject cam, params string[] items)
	{
		// The docker gets the camera object and the item names unchanged.
		GUIDocker docker = Obj("Docker", parent, 0, 0, 0, typeof(GUIDocker)).GetComponent<GUIDocker>();
		docker.camObj = cam;
		docker.dockItems.AddRange(items);
		return docker;
	}

	static void Intro()
	{
		Camera(null, 0, 0, -10);
		Obj("Logo", null, 0, 0, 0, typeof(MeshRenderer), typeof(IntroLogo));
		Obj("StoreEventer", null, 0, 0, 0, typeof(KitiCatStoreEventer));
	}

	// three pages one above the other: main, shop, purchase; the dialogs stand in front of them
	static void Menu()
	{
		GameObject cam = Camera(null, 0, 0, -10);
		// The pages are 4.8 apart: main at y 0, shop at 4.8 and purchase at 9.6.
		GameObject main = Obj("MainPage", null, 0, 0, 0);
		MenuButtonCommon exit = Button("Exit", main, 3.2f, -1.8f, typeof(MenuButtonCommon)).GetComponent<MenuButtonCommon>();
		exit.buttonType = MenuButtonCommon.ButtonTypes.Exit;
		exit.menuCam = cam;
		// Play keeps MenuButtonCommon's default buttonType; the other menu buttons set theirs.
		Button("Play", main, 0, 0.6f, typeof(MenuButtonCommon));
		MenuButtonCommon help = Button("Help", main, 0, -0.1f, typeof(MenuButtonCommon)).GetComponent<MenuButtonCommon>();
		help.buttonType = MenuButtonCommon.ButtonTypes.Helping;
		MenuButtonCommon about = Button("About", main, 0, -0.8f, typeof(MenuButtonCommon)).GetComponent<MenuButtonCommon>();
		about.buttonType = MenuButtonCommon.ButtonTypes.About;
		Button("Accel", main, -3.2f, -1.8f, typeof(AccelButton));
		Button("Shop", main, 3.2f, 1.8f, typeof(MoveMenuCamera), typeof(AudioSource)).GetComponent<MoveMenuCamera>().isShop = true;
		Item("MoreGames", main, -3.2f, 1.8f, 0, 1.2f, 0.5f, typeof(MoreGameAd));
		Obj("FishDecor", main, -2, 1, 0.5f, typeof(MeshRenderer), typeof(GuiAnim)).GetComponent<GuiAnim>().moveAnimDist = 1.5f;

		GameObject shop = Obj("ShopPage", null, 0, 4.8f, 0);
		// At z -1 the upgrade dialog stands in front of the shop page; its Info texts and YesNo
		// buttons hang under it a further 0.1 forward.
		GameObject apply = Item("ShopApply", shop, 0, 0, -1, 6, 3.5f, typeof(Animator), typeof(AudioSource), typeof(ShopApply));
		GameObject info = Obj("Info", apply, 0, 0.6f, -0.1f);
		Text("InfoText", info, 0, 0.3f, 0, "");
		Text("CostText", info, 0, -0.4f, 0, "");
		GameObject yesNo = Obj("YesNo", apply, 0, -1, -0.1f);
		Button("Yes", yesNo, -1, 0, typeof(ShopApplyAnswer)).GetComponent<ShopApplyAnswer>().isYes = true;
		GameObject no = Button("No", yesNo, 1, 0, typeof(ShopApplyAnswer));
		GameObject cancelCol = Item("Col", Obj("Cancel", apply, 0, -1, -0.1f), 0, 0, 0, 1.2f, 0.5f);
		apply.GetComponent<ShopApply>().tapMsg = Text("TapMsg", shop, 0, -2, 0, "Tap an item to upgrade it").gameObject;
		// These names are also the prefs keys AttrMgr reads each bar's level from, so they must
		// match its strings exactly.
		string[] bars = { "Speed", "Accel", "Weight", "BrakePower", "BrakesCount", "Checkpoint" };
		for (int i = 0; i < bars.Length; i++)
		{
			// The bars form two columns and three rows: even i at x -2.5, odd i at 2.5, and y =
			// 1.2 - (i / 2); "Weight" (i = 2) lands at (-2.5, 0.2).
			GameObject bar = Item(bars[i], shop, i % 2 == 0 ? -2.5f : 2.5f, 1.2f - (i / 2) * 1.0f, 0, 3, 0.6f, typeof(ButtonAnim), typeof(ShopBar));
			// Six segments, E0 to E5, run from x -1.25 to 1.25 in steps of 0.5, one for each level
			// of AttrMgr's six-entry tables.
			for (int e = 0; e < 6; e++) Obj("E" + e, bar, -1.25f + e * 0.5f, 0, 0, typeof(MeshRenderer));
		}
		Text("FishCount", shop, 3.2f, 2, 0, "").gameObject.AddComponent<ShopFishText>();
		Button("Back", shop, -3.2f, -1.8f, typeof(MoveMenuCamera), typeof(AudioSource)).GetComponent<MoveMenuCamera>().isMenu = true;
		Button("Purchase", shop, 3.2f, -1.8f, typeof(MoveMenuCamera), typeof(AudioSource)).GetComponent<MoveMenuCamera>().isPurchase = true;

		GameObject purchase = Obj("PurchasePage", null, 0, 9.6f, 0);
		string[] packs = { "200", "800", "2000", "5000" };
		for (int i = 0; i < packs.Length; i++)
			Button("Pail" + packs[i], purchase, -3 + i * 2, 0, typeof(BuyPail)).GetComponent<BuyPail>().productId = packs[i] + "_pack";
		Text("FishCount", purchase, 3.2f, 2, 0, "").gameObject.AddComponent<ShopFishText>();
		Button("Back", purchase, -3.2f, -1.8f, typeof(MoveMenuCamera), typeof(AudioSource)).GetComponent<MoveMenuCamera>().isPurchaseShop = true;
		GameObject purchaseMsg = Obj("PurchaseMsg", purchase, 0, 0, -1);
		Text("Text", Obj("Msg", purchaseMsg, 0, 0.5f, -0.1f), 0, 0, 0, "Thanks for buying!");

		// the pages' own order: the dialog is docked (hidden) once ShopApply has started, before the camera starts
		Docker(main, cam, "Exit_RD", "Accel_LD", "Shop_RT", "MoreGames_LT");
		Docker(shop, cam, "ShopApply_MC");
		CameraMove camMove = cam.AddComponent<CameraMove>();
		camMove.backWithEsc = true;
		no.AddComponent<ShopOkCancel>();
		cancelCol.AddComponent<ShopOkCancel>();
		Item("Col", purchaseMsg, 0, 0, 0, 6, 3.5f, typeof(PurchaseMsg));

		// The Help and About pages are children of the main page at z -1 and start inactive; the
		// buttons created above get references to them.
		GameObject helpPage = Obj("HelpPage", main, 0, 0, -1);
		HelpPage helpCol = Item("Col", helpPage, 0, 0, 0, 8.54f, 4.8f, typeof(HelpPage)).GetComponent<HelpPage>();
		helpCol.isInMenu = true;
		helpCol.objAcc = Obj("Acc", helpPage, 0, 0, -0.1f, typeof(MeshRenderer));
		helpCol.objJoy = Obj("Joy", helpPage, 0, 0, -0.1f, typeof(MeshRenderer));
		helpPage.SetActive(false);
		help.helpPage = helpPage;
		GameObject aboutPage = Obj("AboutPage", main, 0, 0, -1);
		Item("Col", aboutPage, 0, 0, 0, 8.54f, 4.8f, typeof(AboutPage));
		aboutPage.SetActive(false);
		about.aboutPage = aboutPage;
		GameObject quit = Item("QuitMsg", main, 0, 0, -1, 5, 2.5f, typeof(Animator), typeof(AudioSource), typeof(DialogueAnimMgr));
		Text("Text", quit, 0, 0.5f, -0.1f, "Do you want to quit?");
		GameObject answers = Obj("Buttons", quit, 0, -0.5f, -0.1f);
		Button("Yes", answers, -1, 0, typeof(QuitGameAnswer));
		Button("No", answers, 1, 0, typeof(QuitGameAnswer)).GetComponent<QuitGameAnswer>().isNo = true;
		exit.quitMsg = quit;

		Obj("IabMsgs", null, 0, 0, 0, typeof(IabMsgs));
		Obj("Music", null, 0, 0, 0, typeof(AudioSource), typeof(MusicManager));
		Obj("RevMob", null, 0, 0, 0, typeof(RevMobSession));
	}

	// five theme pages side by side, three levels on each; the camera carries Prev, Next, the stats and the fish panel
	static void SelectLevel()
	{
		// Prev, Next, the fish panel and the stats are children of the camera at z 9 to 10, so
		// they move with it.
		GameObject cam = Camera(null, 0, 0, -10);
		GameObject prev = Item("Prev", cam, -3.6f, 0, 10, 0.8f, 0.8f, typeof(ButtonAnim), typeof(AudioSource), typeof(SelLevelNextPrev));
		prev.GetComponent<SelLevelNextPrev>().isPrev = true;
		Item("Next", cam, 3.6f, 0, 10, 0.8f, 0.8f, typeof(ButtonAnim), typeof(AudioSource), typeof(SelLevelNextPrev));
		Obj("Loading", null, 0, -20, 0, typeof(MeshRenderer), typeof(LoadingPage));
		DockPoser poser = Obj("DockPoser", null, 0, 0, 0, typeof(DockPoser)).GetComponent<DockPoser>();
		GameObject themes = Obj("Themes", null, 0, 0, 0);
		// LevelCount / 3 gives 5 theme pages, 8.54 apart in x; Theme3 starts at 17.08.
		for (int t = 0; t < LevelCount / 3; t++)
		{
			GameObject theme = Obj("Theme" + (t + 1), themes, t * 8.54f, 0, 0);
			poser.elements.Add(theme);
			for (int l = 0; l < 3; l++)
			{
				// index runs from 0 to 14. The button name is one-based ("Level7" for index 6),
				// while levelIndex stays zero-based like Register's loop, which puts level i at
				// scene 4 + i.
				int index = t * 3 + l;
				GameObject button = Item("Level" + (index + 1), theme, -2 + l * 2, -0.3f, 0, 1.2f, 1.2f, typeof(SelLevelButton), typeof(ButtonAnim));
				button.GetComponent<SelLevelButton>().levelIndex = index;
				button.GetComponent<ButtonAnim>().isSelLevel = true;
				Obj("Lock", button, 0, 0, -0.05f, typeof(MeshRenderer));
				Obj("Unlock", button, 0, 0, -0.05f, typeof(MeshRenderer));
				Text("Number", button, 0, 0, -0.1f, (index + 1).ToString());
			}
		}
		GameObject panel = Obj("FishPanel", cam, 0, 2, 10);
		TextMesh fishText = Text("FishText", panel, -1, 0, 0, "");
		// BuyFishTheme appears twice: on the text with isForText and isForManage set, and on the
		// BuyFish button with both left unset.
		BuyFishTheme manage = fishText.gameObject.AddComponent<BuyFishTheme>();
		manage.isForText = true;
		manage.isForManage = true;
		Button("BuyFish", panel, 1.5f, 0, typeof(BuyFishTheme));
		Docker(cam, cam, "Prev_LC", "Next_RC");
		CameraMove camMove = cam.AddComponent<CameraMove>();
		camMove.isHor = true;
		camMove.backWithEsc = true;
		GameObject stat = Obj("RecordStat", cam, 0, 0, 9, typeof(Animator), typeof(AudioSource), typeof(RecordStatSendMsg));
		Text("StatTime", stat, 0, 1, -0.1f, "");
		Text("StatFall", stat, 0, 0, -0.1f, "");
		Text("StatFish", stat, 0, -1, -0.1f, "");
		Item("RecordCol", stat, 0, 0, 0, 8.54f, 4.8f, typeof(RecordStatCol));
		Obj("Music", null, 0, 0, 0, typeof(AudioSource), typeof(MusicManager));
	}

	static void RatePage()
	{
		Camera(null, 0, 0, -10);
		string[] names = { "Now", "Later", "Never" };
		for (int i = 0; i < names.Length; i++)
			Item(names[i], null, -2.5f + i * 2.5f, -1, 0, 2, 0.6f, typeof(RatePageButton)).GetComponent<RatePageButton>().RateType = (RatePageButton.RateTypes)i;
	}

	/// <summary>
	/// Shared by the level builder and the Notron prefab; both pass no parent, so (1.5, 0.5, 15) is
	/// a world position.
	/// </summary>
	static GameObject Notron(GameObject parent)
	{
		GameObject go = Obj("Notron", parent, 1.5f, 0.5f, 15, typeof(MeshRenderer), typeof(Notron), typeof(Dynamic));
		go.GetComponent<Notron>().hasTrigger = false;
		return go;
	}

	// a row of Grid tiles, a pit, more tiles with the obstacles; a scroll platform behind the start
	static void Level(int index)
	{
		// The score, camera, HUD, pause and help screens are grouped under GameScore at y 50 with
		// local positions, apart from the course at y 0.
		GameObject gs = Obj("GameScore", null, 0, 50, -10, typeof(GameScore));
		GameObject cam = Obj("Camera", gs, 0, 0, 0, typeof(Camera));
		// A fade quad sits just in front of the camera, black with alpha 0, so it starts fully
		// clear.
		Obj("Fade", gs, 0, 0, 1, typeof(MeshRenderer)).renderer.material.color = new Color(0, 0, 0, 0);
		GameObject hud = Obj("HUD", gs, 0, 0, 0);
		Obj("hudFish", hud, -3.6f, 2, 3, typeof(MeshRenderer), typeof(FishLabelNoise));
		Text("hudFishText", hud, -3, 2, 3, "");
		Obj("hudBrake", hud, 3.6f, -1.8f, 3, typeof(MeshRenderer));
		Text("hudBrakeText", hud, 3, -1.8f, 3, "");
		Obj("hudCheckpoint", hud, -3.6f, -1.8f, 3, typeof(MeshRenderer), typeof(Animator), typeof(ChpAnim));
		Text("hudCheckpointText", hud, -3, -1.8f, 3, "");
		Item("PauseButton", hud, 3.8f, 2, 3, 0.6f, 0.6f, typeof(PauseButton));
		Docker(hud, cam, "hudFish_LT", "hudFishText_LT", "hudBrake_RD", "hudBrakeText_RD", "hudCheckpoint_LD", "hudCheckpointText_LD", "PauseButton_RT");
		GameObject pause = Obj("PauseScreen", gs, 0, 0, 2);
		GameObject resume = Button("ResumeButton", pause, 0, 0.3f, typeof(PauseButtonCommon));
		resume.GetComponent<PauseButtonCommon>().buttonType = PauseButtonCommon.ButtonTypes.Resume;
		Button("MenuButton", pause, 0, -0.5f, typeof(PauseButtonCommon));
		Text("TotalFishes", pause, 0, 1.2f, -0.1f, "").gameObject.AddComponent<PauseTotalFishes>();
		pause.SetActive(false);
		Text("Standby", gs, 0, 1, 3, "Get ready");
		// The in-level help page is 10 above the HUD, and unlike the menu's it leaves isInMenu
		// unset.
		GameObject help = Obj("Help", gs, 0, 10, 2);
		HelpPage helpCol = Item("Col", help, 0, 0, 0, 8.54f, 4.8f, typeof(HelpPage)).GetComponent<HelpPage>();
		helpCol.objAcc = Obj("Acc", help, 0, 0, -0.1f, typeof(MeshRenderer));
		helpCol.objJoy = Obj("Joy", help, 0, 0, -0.1f, typeof(MeshRenderer));

		// The marble carries physics, a trail, Marble, Cat and Dynamic on layer Player. At half
		// scale it is half a unit across, so y 0.25 rests it on the tiles' top at y 0.
		GameObject marble = Obj("Marble", null, 0, 0.25f, 0, typeof(Rigidbody), typeof(SphereCollider), typeof(TrailRenderer),
			typeof(AudioSource), typeof(Marble), typeof(Cat), typeof(Dynamic));
		marble.layer = LayerMask.NameToLayer("Player");
		marble.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Obj("Spawn", null, 0, 0.3f, 0, typeof(Spawn));
		// Rows 0 to 8 and 14 to 18 at x -2, 0 and 2 give 24 abutting tiles of 2 by 2; the missing
		// rows at 10 and 12 leave the pit.
		float[] rows = { 0, 2, 4, 6, 8, 14, 16, 18 };
		foreach (float z in rows)
			for (int x = -2; x <= 2; x += 2)
				Ground("Grid", x, z);
		// The scroll platform takes the row at z -2, behind the start. Turned 180 degrees, its
		// forward is -z, so once it moves it travels away from the course.
		GameObject platform = Ground("ScrollPlatform", 0, -2);
		platform.transform.rotation = Quaternion.Euler(0, 180, 0);
		platform.AddComponent<ScrollPlatform>();
		Obj("GameCamera", null, 0, 5, -6, typeof(Camera), typeof(CameraControl));

		// The Barrel object starts inactive; the roll trigger at z 4 holds it as triggerObject.
		GameObject barrel = Obj("Barrel", null, 1, 0.3f, 7);
		barrel.transform.rotation = Quaternion.Euler(0, 180, 0);
		barrel.SetActive(false);
		GameObject trigger = Obj("RollTrigger", null, 0, 0.5f, 4);
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		// The trigger is 4 wide and half a unit deep, spanning x -2 to 2 at z 4, between the
		// marble's start and the barrel at z 7.
		box.size = new Vector3(4, 1, 0.5f);
		box.isTrigger = true;
		trigger.AddComponent<RollTtrigger>().triggerObject = barrel;
		Obj("Sign", trigger, 0, 1, 0, typeof(MeshRenderer));
		Notron(null);
		Obj("PipesObstacle", null, -1.5f, 0.5f, 15, typeof(MeshRenderer), typeof(PipesObstacle), typeof(Dynamic));
	}

	static GameObject Ground(string name, float x, float z)
	{
		// Each tile is 1 high at y -0.5, so its top is at y 0.
		GameObject go = Obj(name, null, x, -0.5f, z, typeof(MeshRenderer));
		go.layer = LayerMask.NameToLayer("Ground");
		go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);
		return go;
	}
}
