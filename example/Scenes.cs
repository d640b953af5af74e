// The host's scenes: each scene that the scripts name, built the way the engine would load it, with
// only the objects and inspector values that its scripts look up. Art is blank placeholders.
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder only creates objects. Runner.Load runs it with Awake held back and wakes the new
/// scripts afterwards, so the fields set here are in place before any Awake reads them.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Every team name here is registered to the same Match builder, so these eight scenes have
	/// identical objects.
	/// </summary>
	public static readonly string[] MatchScenes = { "SRH", "GL", "RCB", "MI", "KXIP", "KKR", "DD", "RPS" };

	public static void Register() {
		Runner.Scenes["IntroScene"] = Intro;
		Runner.Scenes["TeamSelection"] = () => {
			Add<TeamSelection>("TeamSelection").soundContainer = SoundButton();
			Make("TeamContainerNew");
			Buttons();
		};
		Runner.Scenes["MatchSelection"] = () => Buttons();
		foreach (string team in MatchScenes) Runner.Scenes[team] = Match;
		Runner.Scenes["GameOverScene"] = GameOverScene;
		Runner.Scenes["IPLHistory"] = History;
		// Eight strips, Strip_1 to Strip_8, each made of nine Text columns, Column_0 to Column_8.
		Runner.Scenes["IPLPoints"] = () => Add<PointsTable>("PointsTable").StripArray = Enumerable.Range(1, 8).Select(i => Strip("Strip_" + i, 9)).ToArray();
		Runner.Scenes["IPLSchedule"] = () => Make("ViewResult", ui: true);
		Runner.Scenes["IPLTeams"] = () => Make("TeamDetail", ui: true);
	}

	/// <summary>
	/// A ui object gets a RectTransform instead of a plain Transform. An object made inactive, or
	/// placed under an inactive parent, is not woken until it is active in the hierarchy.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool ui = false, bool active = true) {
		GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent) g.transform.SetParent(parent.transform);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool ui = false, bool active = true) where T : Component, new() =>
		Make(name, parent, ui, active).AddComponent<T>();

	/// <summary>
	/// The sprite carries only a name, which is what the host's show command prints.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	static GameObject SoundButton() {
		GameObject button = Make("SoundButton", ui: true);
		Add<Image>("SoundOn", button, true).sprite = Art("sound_on");
		Add<Image>("SoundOff", button, true).sprite = Art("sound_off");
		return button;
	}

	/// <summary>
	/// The more-games view is created inactive and handed to the ButtonHandler as its scrollView.
	/// </summary>
	static ButtonHandler Buttons() {
		ButtonHandler buttons = Add<ButtonHandler>("ButtonHandler");
		buttons.scrollView = Make("MoreGames", ui: true, active: false);
		return buttons;
	}

	static GameObject Strip(string name, int columns, GameObject parent = null) {
		GameObject strip = Make(name, parent, true);
		for (int c = 0; c < columns; c++) Add<Text>("Column_" + c, strip, true);
		return strip;
	}

	static void Intro() {
		Add<GameManager>("GameManager").nightBg = Art("night_bg");
		SoundManagaer sound = Add<SoundManagaer>("SoundManagaer");
		// The sources are children of the SoundManagaer, and gameSFX keeps this order, so index 0
		// is Music and index 7 is Crowd.
		sound.gameSFX = new[] { "Music", "Click", "BallHit", "Bowled", "BowledStumps", "Six", "MileStone", "Crowd" }
			.Select(n => Add<AudioSource>(n, sound.gameObject)).ToArray();
		sound.gameMusicClips = new[] { new AudioClip { name = "intro_music" }, new AudioClip { name = "intro_music_2" } };
		sound.soundHandler = SoundButton();

		ThirdParties third = Add<ThirdParties>("ThirdParties");
		// All four switches are set to 1, and the loop below adds two promo and two yoyo entries
		// to match totalYoyoGames.
		third.isPromoAdActive = third.isFullscreenAdActive = third.isBannerActiveOutgame = third.YoYoActive = 1;
		third.interstitialFrequency = 2;
		third.totalYoyoGames = 2;
		for (int i = 1; i <= 2; i++) {
			third.fullscreenPromoList.Add(new ThirdParties.PromoGame { image = new Texture2D(64, 64) { name = "promo_" + i }, pkg_id = "com.example.promo" + i });
			third.yoyoGamesList.Add(new ThirdParties.YoyoGame { image = new Texture2D(64, 64) { name = "yoyo_" + i }, game_Link = "market://details?id=com.example.yoyo" + i, game_Name = "Yoyo Game " + i });
		}

		Add<Image>("mainBG", ui: true).sprite = Art("day_bg");
		RegesterUserScreen register = Add<RegesterUserScreen>("RegesterUserScreen", ui: true);
		register.link_register_user = Runner.GameServer + Server.RegisterPath;
		register.link_update_score = Runner.GameServer + Server.UpdateScorePath;
		register.EditButn = Make("EditButn", ui: true, active: false);
		register.WelcomeText = Add<Text>("WelcomeText", ui: true, active: false).gameObject;

		FullScreenAd promo = Add<FullScreenAd>("FullScreenAd", ui: true);
		// The ad root starts at zero scale, with its FullScreenAdd child inactive.
		promo.transform.localScale = new Vector3(0, 0, 0);
		promo.FullScreenAdd = Make("FullScreenAdd", promo.gameObject, true, false);
		promo.gameIcon = Add<Image>("GameIcon", promo.FullScreenAdd, true);

		YoYoController yoyo = Add<YoYoController>("YoYoController", ui: true);
		yoyo.gameObject.AddComponent<Image>();
		yoyo.rope = Make("Rope", yoyo.gameObject, true);

		SlideShow slides = Add<SlideShow>("SlideShow");
		slides._sprites = new[] { Art("slide_1"), Art("slide_2"), Art("slide_3") };
		slides.currentObj = Make("Slide", slides.gameObject);
		slides.currentObj.AddComponent<SpriteRenderer>();
		// The current slide starts at x = 3.
		slides.currentObj.transform.position = new Vector3(3, 0, 0);

		// This scene's ButtonHandler, unlike the others, also gets the register screen, which
		// HideEditName needs.
		Buttons().regesterUserScreen = register;
		Add<LeaderboardData>("LeaderboardData").leaderboardPanel = Make("Leaderboard", ui: true, active: false);
	}

	static void Match() {
		Add<PlayerController>("PlayerController");
		// One inactive object per code, Player_IND through Player_WI, kept in this array order.
		Add<PlayerSelection>("PlayerSelection").players = new[] { "IND", "PAK", "AUS", "ENG", "NZ", "SA", "SL", "WI" }
			.Select(code => Make("Player_" + code, active: false)).ToArray();
		Add<Camera>("SetViewPort").gameObject.AddComponent<SetViewPort>();
		// RotateHand sits on a child of the Hand object, and the Animator sits on Hand itself.
		GameObject hand = Make("Hand");
		hand.AddComponent<Animator>();
		Add<RotateHand>("RotateHand", hand);
	}

	static void GameOverScene() {
		Add<GameOver>("GameOver").soundContainer = SoundButton();
		// Each of the 1, 3 and 5 wicket games gets a row: a best-score text and a static row of
		// stars.
		foreach (int w in new[] { 1, 3, 5 }) {
			Add<Text>("bestScore_" + w, ui: true);
			Stars("StarController_" + w, w, false);
		}
		// The game's own row is animated and set to 0 wickets.
		Stars("StarController_Game", 0, true);
		Buttons();
	}

	// The best-score rows show all five slots; the animated row shows only the stars it reaches.
	static void Stars(string name, int wickets, bool animated) {
		StarController stars = Add<StarController>(name, ui: true);
		stars.num_wickets = wickets;
		stars.b_animatedStars = animated;
		stars.emptyStarSprite = Art("star_empty");
		for (int i = 0; i < 5; i++) Add<Image>("Star_" + i, stars.gameObject, true, !animated).sprite = Art("star");
	}

	// The history strip is a prefab: a template kept under an inactive holder, out of the scene's sight.
	static void History() {
		IPLHistory history = Add<IPLHistory>("IPLHistory");
		history._parent = Make("Content", ui: true);
		// The cast holds because Content was made with ui: true.
		history._scorllRect = (RectTransform)history._parent.transform;
		// The template has four Text columns, Column_0 to Column_3.
		history._historyStrip = Strip("HistoryStrip", 4, Make("Prefabs", active: false));
	}
}
