// The scene Unity would load, as host data: the persistent objects, and one prefab per panel with
// just the objects, names, tags, components and settings that its script reads. Textures and clips
// are blank placeholders of fixed sizes.
using System.Reflection;
using UnityEngine;
using State = GameNavigationController.GameState;

public static class Scene
{
	/// <summary>
	/// Inactive root for every panel prefab. Nothing under it is active in the hierarchy, so
	/// scripts added to panels don't Awake, enable or Start here; only the copies that
	/// GameNavigationController.PushPanel instantiates under its own object come alive.
	/// </summary>
	static GameObject prefabs;
	/// <summary>
	/// Indexed by (int)GameState and handed to GameNavigationController, which indexes it the same
	/// way. The array is sized from the enum, so each of its 15 states needs a builder below that
	/// calls Panel, or that state has no prefab.
	/// </summary>
	static GameObject[] panels;
	static Texture handTexture, injectionTexture, violinTexture;

	/// <summary>Starts afresh: builds the scene and runs its first two frames.</summary>
	public static void Build()
	{
		// Comes first: it destroys every root object left from an earlier Build and resets time,
		// prefs, the video flag and the billing flag. An object made before this line would be
		// destroyed with them.
		Host.Reset();
		handTexture = Tex("HandCPR", 180, 120);
		injectionTexture = Tex("Injection", 120, 300);
		violinTexture = Tex("Voilin", 580, 400);
		prefabs = Go(null, "Prefabs", false);
		panels = new GameObject[System.Enum.GetValues(typeof(State)).Length];
		MainMenu();
		StoryBoard();
		Rescue();
		Calling();
		Dinner();
		Final();
		Popups();

		// Built inactive so that no manager wakes while its fields are still being filled;
		// SetActive below wakes them all at once.
		GameObject scene = Go(null, "Scene", false);
		GameObject gameManager = Go(scene, "GameManager");
		gameManager.tag = "GameManager";
		gameManager.AddComponent<GameManager>();
		SoundManager sound = Add<SoundManager>(scene, "SoundManager");
		sound.inGameLoopAudioSource = sound.gameObject.AddComponent<AudioSource>();
		// Each public AudioClip field of SoundManager gets a blank clip named after the field, so
		// a clip field added there is filled without a line here.
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(sound, new AudioClip { name = f.Name });
		sound.isMultipleSounds = true;
		// The prefab table is in place before GameNavigationController wakes; its Start pushes the
		// main menu from it.
		Add<GameNavigationController>(scene, "GameNavigationController").panels = panels;
		Add<AdvertisementManager>(scene, "AdvertisementManager");
		Add<InAppPurchases>(scene, "InAppPurchases");
		Effect<EmitShineParticles>(scene, "EmitShineParticles");
		Effect<EmitSlectionParticle>(scene, "EmitSlectionParticle");
		// Awake and OnEnable run here, down the hierarchy in the order the objects were made:
		// GameManager's object first, then SoundManager's and the rest.
		scene.SetActive(true);
		// Two frames, since Step rounds 0.04 / 0.02 to 2. In the first, every manager's Start runs
		// and GameNavigationController pushes the main menu. The menu's copy is made after that
		// frame's script list was taken, so its own Start runs only in the second.
		Host.Step(2 * Host.FrameTime);
	}

	/// <summary>
	/// Position is set before parenting and the parent setter leaves it as it is, so x and y are
	/// world coordinates, not offsets from the parent.
	/// </summary>
	static GameObject Go(GameObject parent, string name, bool active = true, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The component is added once the object is placed, so it wakes at once only when the whole
	/// chain above is active; under Prefabs or the inactive Scene root it waits.
	/// </summary>
	static T Add<T>(GameObject parent, string name, bool active = true) where T : Component => Go(parent, name, active).AddComponent<T>();

	static Texture Tex(string name, int width, int height) => new Texture { name = name, width = width, height = height };

	/// <summary>
	/// The texture is set before MakePixelPerfect, since that call reads the widget's size from it.
	/// </summary>
	static UITexture Pic(GameObject parent, string name, Texture texture, bool active = true)
	{
		UITexture t = Add<UITexture>(parent, name, active);
		t.mainTexture = texture;
		t.MakePixelPerfect();
		return t;
	}

	/// <summary>
	/// A drop target. Commands.Drop moves the tool to this object's position and reports this
	/// collider to the tool only while it is enabled, so the collider is added enabled.
	/// </summary>
	static GameObject Target(GameObject parent, string name, string tag, float x, float y)
	{
		GameObject go = Go(parent, name, true, x, y);
		go.tag = tag;
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// Tweens are appended in call order, so nesting fixes the order GetComponents returns.
	/// WithTweens&lt;TweenOrthoSize&gt;(WithTweens&lt;TweenPosition&gt;(go, 2), 2) gives two
	/// TweenPosition, then two TweenOrthoSize.
	/// </summary>
	static GameObject WithTweens<T>(GameObject go, int count) where T : UITweener
	{
		for (int i = 0; i < count; i++)
			go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// Sets a public instance field by name on the script's runtime type; a name that is not such a
	/// field makes GetField return null and Build throws. Used where the name is built in a loop or
	/// the static type is BasePanel.
	/// </summary>
	static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

	/// <summary>
	/// Registers the prefab at its state's index: State.RescueScreen is 4, so it goes to panels[4].
	/// isPopup tells GameNavigationController.PushPanel whether to keep the panel below alive.
	/// </summary>
	static T Panel<T>(State state, bool popup = false) where T : BasePanel
	{
		GameObject go = Go(prefabs, state.ToString());
		panels[(int)state] = go;
		T panel = go.AddComponent<T>();
		panel.isPopup = popup;
		return panel;
	}

	/// <summary>
	/// EmitShineParticles reads the ParticleEmitter and AudioSource on its own object, so each
	/// effect object carries both, with a clip named after it.
	/// </summary>
	static void Effect<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = Add<T>(parent, name).gameObject;
		go.AddComponent<ParticleEmitter>();
		go.AddComponent<AudioSource>().clip = new AudioClip { name = name };
	}

	static void MainMenu()
	{
		MainMenuPanel menu = Panel<MainMenuPanel>(State.MainMenu);
		menu.musicOn = Go(menu.gameObject, "MusicOn");
		menu.musicOff = Go(menu.gameObject, "MusicOff", false);
		menu.playParticle = Go(menu.gameObject, "PlayParticle", false);
		SurprizeBox box = Add<SurprizeBox>(menu.gameObject, "SurprizeBox");
		box.gameObject.AddComponent<TweenScale>();
		// Texts and textures are parallel arrays, index 0 hand CPR, 1 injection, 2 violin, so both
		// must keep the same order.
		box.categoriesText = new[] { "Hand CPR", "Injection", "Voilin" };
		box.categoriesTextures = new[] { handTexture, injectionTexture, violinTexture };

		SelectionScreenPanel selection = Panel<SelectionScreenPanel>(State.SelectionScreen);
		selection.selectionGrid = Go(selection.gameObject, "Grid");
		selection.selectionGrid.AddComponent<UICenterOnChild>().enabled = false;
	}

	static void StoryBoard()
	{
		StoryBoardScreen story = Panel<StoryBoardScreen>(State.StoryBoard);
		// First and second zoom: two position and two ortho-size tweens.
		story.camera1 = WithTweens<TweenOrthoSize>(WithTweens<TweenPosition>(Go(story.gameObject, "Camera"), 2), 2);
		story.clouds1 = Go(story.gameObject, "Clouds", false);
		story.clouds1.AddComponent<TweenAlpha>();
		story.help = Go(story.gameObject, "Help", false);
		story.doct = Go(story.gameObject, "Doctor", false);
		story.nextButton = Go(story.gameObject, "Next", false);
	}

	/// <summary>
	/// The slot is the draggable part. Its collider and UIDragObject start off, so Commands.Drop
	/// refuses it, and Press does too while the collider is off, until a script turns them on.
	/// ToolController records the return position when it wakes, which happens on the panel's copy.
	/// </summary>
	static GameObject Slot(RescueScreen rescue, int index, GameObject grid, string name, float x)
	{
		GameObject slot = Go(grid, name, true, x, -300f);
		slot.AddComponent<BoxCollider>().enabled = false;
		slot.AddComponent<UIDragObject>().enabled = false;
		slot.AddComponent<ToolController>();
		rescue.screenItems[index] = slot;
		// The gesture hint is a hidden sibling on the panel, not inside the slot; Tool hands it to
		// the tool script.
		rescue.screenItemsGesture[index] = Go(rescue.gameObject, name + "Gesture", false);
		return slot;
	}

	// The first-aid tool's script sits on a child of its draggable slot, with the pictures shown on
	// screen and in the grid.
	static T Tool<T>(RescueScreen rescue, int index, GameObject grid, string name, float x, string nextItem) where T : MonoBehaviour
	{
		// OnScreen becomes child 0 and InGrid child 1, which Rescue reads with GetChild(0) and
		// GetChild(1). Anything added to the tool later comes after them.
		GameObject go = Go(Slot(rescue, index, grid, name, x), name + "Tool");
		go.AddComponent<BoxCollider>();
		T tool = go.AddComponent<T>();
		// Every tool type passed in must declare public fields named guesture and nextItem,
		// spelled so, or Set throws.
		Set(tool, "guesture", rescue.screenItemsGesture[index]);
		Set(tool, "nextItem", nextItem);
		Go(go, name + "OnScreen", false);
		Go(go, name + "InGrid");
		return tool;
	}

	static void Rescue()
	{
		RescueScreen rescue = Panel<RescueScreen>(State.RescueScreen);
		GameObject r = rescue.gameObject;
		// Seven slots, indices 0 to 6, one per Tool call below.
		rescue.screenItems = new GameObject[7];
		rescue.screenItemsGesture = new GameObject[7];
		rescue.firstAidBox = Go(r, "FirstAidBox");
		rescue.grid1 = Go(r, "Grid1", false);
		rescue.grid1.AddComponent<TweenAlpha>();
		rescue.grid2 = Go(r, "Grid2", false);
		rescue.grid2.AddComponent<TweenAlpha>();
		rescue.nextButton = Go(r, "Next", false);
		rescue.nextButton2 = Go(r, "Next2", false);
		rescue.handCPRGesture = Pic(r, "HandCPRHint", null, false).gameObject;
		rescue.injectionGesture = Pic(r, "InjectionHint", null, false).gameObject;

		// The locked items, named by their dictionary keys.
		rescue.handCPR = Go(rescue.grid1, "1");
		rescue.handCPR.AddComponent<BoxCollider>();
		Pic(Go(rescue.handCPR, "HandCPRIcon"), "HandCPRPicture", handTexture);
		Go(rescue.handCPR, "HandCPRLock");
		rescue.injection = Go(rescue.grid2, "4");
		rescue.injection.AddComponent<BoxCollider>();
		GameObject icon = Go(rescue.injection, "InjectionIcon");
		Pic(icon, "InjectionPicture", injectionTexture);
		for (int i = 1; i <= 3; i++)
			Go(icon, "InjectionFrame" + i);
		Go(icon, "InjectionLock");

		// The patient and the drop targets.
		UITexture wound = Pic(r, "Wound", null);
		GameObject forehead = Target(r, "Forehead", "faceTowel", 0f, 200f);
		GameObject eyes = Go(r, "Eyes", false), eyeLid = Go(r, "EyeLid");
		Target(r, "Mouth", "oxygen", 0f, 150f);
		Target(r, "Chest", "Hands", 0f, 50f);
		Target(r, "Heart", "vital", 50f, 50f);
		Target(r, "Arm", "injection", 150f, 0f);
		// WoundSpot sits at world (150, 100), the same place as BandageSpot, but with another tag.
		// Commands.Drop picks its target by name, so the shared position doesn't decide which one
		// a drop reaches.
		Target(wound.gameObject, "WoundSpot", "faceTowel", 150f, 100f);
		Target(r, "BandageSpot", "bandage2", 150f, 100f);
		// One bar, under the hidden Progress object, is shared by the hands, the oxygen mask and
		// the vitals.
		GameObject bar = Add<UIProgressBar>(Go(r, "Progress", false), "ProgressBar").gameObject;
		GameObject[] fades = new GameObject[4];
		// The order matters: fades[0] to fades[3] go to the bandage's grid3,
		// bandagewithAntiSeptic, bandage1 and bandage2 below.
		string[] fadeNames = { "Grid3", "BandageWithAntiSeptic", "Bandage1", "Bandage2" };
		for (int i = 0; i < 4; i++)
			fades[i] = WithTweens<TweenAlpha>(Go(r, fadeNames[i]), 1);

		// The rescue chain: towel, oxygen mask, hands, vitals, injection, antiseptic, bandage.
		ApplyForHeadTowel towel = Tool<ApplyForHeadTowel>(rescue, 0, rescue.grid1, "Towel", -300f, "OxygenMask");
		towel.towelOnScreen = towel.transform.GetChild(0).gameObject;
		towel.towelinGrid = towel.transform.GetChild(1).gameObject;
		towel.wound = wound;
		ApplyHandCPR hands = Tool<ApplyHandCPR>(rescue, 1, rescue.grid1, "Hands", -200f, "NextButton2");
		hands.transform.parent.gameObject.AddComponent<TweenScale>();
		hands.handsOnScreen = hands.transform.GetChild(0).gameObject;
		hands.handsinGrid = hands.transform.GetChild(1).gameObject;
		// Added after OnScreen and InGrid, so it is child 2 and the GetChild indices above still
		// hold.
		hands.gesture2 = Go(hands.gameObject, "HandsGesture2", false);
		hands.progressBar = bar;
		// Index 2, though second in the chain: indices follow grid and x position (towel -300,
		// hands -200, oxygen -100), not the order of use.
		OxygenMask oxygen = Tool<OxygenMask>(rescue, 2, rescue.grid1, "OxygenMask", -100f, "NextButton2");
		oxygen.oxygenOnScreen = oxygen.transform.GetChild(0).gameObject;
		oxygen.oxygeninGrid = oxygen.transform.GetChild(1).gameObject;
		oxygen.progressBar = bar;
		oxygen.eyes = eyes;
		oxygen.eyeLid = eyeLid;
		oxygen.towel = rescue.screenItems[0];
		oxygen.towelOnScreen = towel.towelOnScreen;
		oxygen.towelOnGrid = towel.towelinGrid;
		ApplyVitals vitals = Tool<ApplyVitals>(rescue, 3, rescue.grid2, "Vitals", -300f, "");
		vitals.vitalOnScreen = vitals.transform.GetChild(0).gameObject;
		vitals.vitalinGrid = vitals.transform.GetChild(1).gameObject;
		vitals.progressBar = bar;
		ApplyInjection injection = Tool<ApplyInjection>(rescue, 4, rescue.grid2, "Injection", -200f, "AnitiSeptic");
		injection.injectionOnScreen = injection.transform.GetChild(0).gameObject;
		injection.injectioninGrid = injection.transform.GetChild(1).gameObject;
		// A marker with no collider, next to the arm target at (150, 0).
		injection.secondPlacement = Go(r, "SecondPlacement", true, 170f, 0f);
		injection.gesture2 = Go(injection.gameObject, "InjectionGesture2", false);
		injection.injectionBack = Go(injection.gameObject, "Plunger");
		// The plunger's collider starts off, so Commands.Press refuses it until a script enables
		// it.
		injection.injectionBack.AddComponent<BoxCollider>().enabled = false;
		injection.injectionBack.AddComponent<TweenPosition>();
		injection.fluid = WithTweens<TweenScale>(Go(injection.gameObject, "Fluid"), 1);
		ApplyForHeadTowel antiseptic = Tool<ApplyForHeadTowel>(rescue, 5, rescue.grid2, "Antiseptic", -100f, "Bandage");
		antiseptic.towelOnScreen = antiseptic.transform.GetChild(0).gameObject;
		antiseptic.towelinGrid = antiseptic.transform.GetChild(1).gameObject;
		antiseptic.wound = wound;
		ApplyBandage2 bandage = Tool<ApplyBandage2>(rescue, 6, rescue.grid2, "Bandage", 0f, "Next");
		bandage.transform.parent.gameObject.AddComponent<TweenRotation>();
		bandage.bandageOnScreen = bandage.transform.GetChild(0).gameObject;
		bandage.bandageinGrid = bandage.transform.GetChild(1).gameObject;
		bandage.grid3 = fades[0];
		bandage.bandagewithAntiSeptic = fades[1];
		bandage.bandage1 = fades[2];
		bandage.bandage2 = fades[3];
	}

	static void Calling()
	{
		CallingPanel call = Panel<CallingPanel>(State.CallingScreen);
		GameObject c = call.gameObject;
		// Each bubble has a position tween and three scale tweens.
		for (int i = 1; i <= 5; i++)
		{
			// Field names are built from i: sent1 to sent5 and recived1 to recived5. Each object
			// gets one TweenPosition, then three TweenScale, and only Received1 starts visible.
			Set(call, "sent" + i, WithTweens<TweenScale>(WithTweens<TweenPosition>(Go(c, "Sent" + i, false), 1), 3));
			Set(call, "recived" + i, WithTweens<TweenScale>(WithTweens<TweenPosition>(Go(c, "Received" + i, i == 1), 1), 3));
			// The first text field is sentText, not sentText1; its object SentText1 starts active,
			// the other four hidden.
			Set(call, i == 1 ? "sentText" : "sentText" + i, Go(c, "SentText" + i, i == 1));
		}
		call.sentButtonColl = Add<BoxCollider>(c, "Send");
		call.nextbutton = Go(c, "Next", false);
		call.gesture = Go(c, "Gesture");
	}

	/// <summary>
	/// Takes BasePanel so DinnerDate and FinalScreen share it. Set resolves the fields on the
	/// runtime type, so both classes need public candlesLights, glasses and voilenBoy fields.
	/// </summary>
	static void Table(BasePanel panel)
	{
		GameObject p = panel.gameObject;
		Set(panel, "candlesLights", new[] { Go(p, "Candle1", false), Go(p, "Candle2", false) });
		Set(panel, "glasses", new[] { Go(p, "Glass1", false), Go(p, "Glass2", false) });
		Set(panel, "voilenBoy", Go(p, "Violinist", false));
	}

	static void Dinner()
	{
		DinnerDate dinner = Panel<DinnerDate>(State.DinnerDate);
		Table(dinner);
		// The buttons "0" violin, "1" glasses, "2" candles; the violin's lock is its second child.
		for (int i = 0; i < 3; i++)
		{
			// Named 0, 1 and 2 by loop index; the violin button's name 0 matches the violin key in
			// DataProvider.
			GameObject button = Go(dinner.gameObject, i.ToString());
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIButton>();
			button.AddComponent<TweenScale>();
			// Only the violin icon gets a texture. Each icon carries its own UIButton besides its
			// button's.
			Pic(button, "Icon", i == 0 ? violinTexture : null).gameObject.AddComponent<UIButton>();
			if (i == 0)
			{
				Go(button, "Lock");
				dinner.voilinButton = button;
			}
		}
	}

	static void Final()
	{
		FinalScreen final = Panel<FinalScreen>(State.FinalScreen);
		Table(final);
		final.popUp = Go(final.gameObject, "PopUp", false);
		final.particle1 = Go(final.gameObject, "Particles", false);
		final.buttonsPanel = Go(final.gameObject, "Buttons", false);
	}

	static void Popups()
	{
		// Every popup passes true, so pushing it leaves the panel below open; the Store is built
		// as a popup too.
		Panel<PrivacyPolicyPanel>(State.PrivacyPolicy, true);
		Panel<DailyBonusPopup>(State.DailyBonusPopUp, true);
		Panel<TryLaterVideoPopup>(State.TryLaterVideoPopUp, true);
		Panel<StoreCongratzPopup>(State.StoreCongratzPopUp, true).gameObject.AddComponent<TweenAlpha>();

		RateScript rate = Panel<RateScript>(State.RateUsPanel, true);
		rate.emptyStar = Tex("EmptyStar", 40, 40);
		rate.fullStar = Tex("FullStar", 40, 40);
		rate.starsRoot = Go(rate.gameObject, "Stars");
		// The five stars, named 1 to 5, all start with the empty texture.
		for (int i = 1; i <= 5; i++)
			Pic(rate.starsRoot, i.ToString(), rate.emptyStar);

		WatchVideoPopup watch = Panel<WatchVideoPopup>(State.WatchVideoPopUp, true);
		watch.itemToUnlockTexture = Pic(watch.gameObject, "Picture", null);
		watch.itemToUnloclText = Add<UILabel>(watch.gameObject, "Name");

		CongratzPopup congratz = Panel<CongratzPopup>(State.CongratzPopUp, true);
		congratz.gameObject.AddComponent<TweenAlpha>();
		congratz.imageHolder = Pic(congratz.gameObject, "Picture", null);
		congratz.imageName = Add<UILabel>(congratz.gameObject, "Name");

		// The store's video buttons line up with its categories: hand CPR, injection, violin.
		StorePanel store = Panel<StorePanel>(State.Store, true);
		// Same order as the watch buttons below: index i of itemsTextures and of watchVideoButtons
		// is one category.
		store.itemsTextures = new[] { handTexture, injectionTexture, violinTexture };
		// Each greyed texture has the size of the normal one it replaces: 120x50 for watch, 200x60
		// for buy.
		store.watchButtonGreyed = Tex("WatchGreyed", 120, 50);
		store.buyButtonGreyed = Tex("BuyGreyed", 200, 60);
		string[] buttons = { "HandCPRVideo", "InjectionVideo", "VoilinVideo" };
		store.watchVideoButtons = new UITexture[3];
		for (int i = 0; i < 3; i++)
		{
			store.watchVideoButtons[i] = Pic(store.gameObject, buttons[i], Tex("Watch", 120, 50));
			store.watchVideoButtons[i].gameObject.AddComponent<UIButton>();
		}
		UITexture buy = Pic(store.gameObject, "UnlockEverything", Tex("Buy", 200, 60));
		// buyButton holds the UIButton, while watchVideoButtons hold the UITexture widgets.
		store.buyButton = buy.gameObject.AddComponent<UIButton>();
	}
}
