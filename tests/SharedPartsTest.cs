/*
 * Each test builds a fresh scene through Scene, wires the shared components by hand, calls
 * Scene.Start, then drives them with Host clicks, touches, keys and elapsed time, and asserts on
 * transforms, texts, PlayerPrefs, audio sources and Application state. State carries across steps
 * in PlayerPrefs, in the SoundManager under Scene.Sound and in statics such as InputX.enabled and
 * TouchDragManager.Instance, so the order of steps inside a test matters. Values saved before a
 * Scene.Start are the ones the new components read. Near, Music and Finger keep the repeated setup
 * and float comparisons short.
 */
using System.Linq;
using UnityEngine;
using OBTATIA;
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using obtatia;
using Xunit;

// The shared parts as a scene joins them
public class SharedPartsTest
{
	// What a button's method got
	public class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Stays null until a button calls Take, so a null after a release means nothing fired.
		/// </summary>
		public object got { get; set; }
		public void Take(object v) { got = v; }
	}

	/// <summary>
	/// Positions after animation and screen scaling are floats that rarely match exactly, so
	/// vectors count as equal when their difference is shorter than 1e-3; the message shows both
	/// values.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	// A new scene whose background source has a looping clip
	static AudioSource Music()
	{
		// Scene.New comes first so that Scene.Sound is the new scene's manager; the loop means
		// isPlaying shows whether the manager started or stopped the music, not whether the clip
		// ran out.
		Scene.New();
		AudioSource bg = Scene.Sound.BG_AudioSource;
		bg.clip = Scene.Clip("music");
		bg.loop = true;
		return bg;
	}

	[Fact]
	public void SoundAndSettings()
	{
		AudioSource bg = Music(), click = Scene.Sound.Button_AudioSource;
		SettingManager sm = Scene.Add<SettingManager>(Scene.Obj("Settings"));
		sm.levelBtnMat = new Material(Shader.Find("Unlit/Texture"));
		// Four positions and spots serve buttons 1 to 4; button 0, the settings toggle, has none,
		// hence the i - 1 below.
		sm.initialPos = new Vector3[4];
		sm.btnPosition = new Transform[4];
		sm.Buttons = new Transform[5];
		// Each name is both the button's name and the method it calls, and the index fixes the
		// role: 0 opens and closes the panel, 1 music, 2 sounds, 3 next level, 4 previous level.
		string[] methods = { "Action_btnSetting", "Action_btnBGSound", "Action_btnMainSound", "Action_btnNextLevel", "Action_btnPrvLevel" };
		for (int i = 0; i < 5; i++)
		{
			// Buttons stand at x = 2 with y = 4, 3, 2, 1, 0, which the position checks below rely
			// on.
			sm.Buttons[i] = Scene.Button(methods[i], null, 2, 4 - i, sm, methods[i]).transform;
			if (i > 0) sm.btnPosition[i - 1] = Scene.Obj("Spot", null, -2, 9).transform;
		}
		// The menu button belongs to a separate SettingManagerX; clicking it is expected to load
		// level 2 and play the extra button sound as a one-shot on the button source.
		GameObject menu = Scene.Button("Menu", null, 0, -4, Scene.Add<SettingManagerX>(Scene.Obj("SettingsX")), "Action_btnLevel").gameObject;
		Scene.Start();
		Assert.True(bg.isPlaying);
		Host.Click(menu);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Same(Scene.Sound.ExtraBtnSound, click.lastOneShot);

		Host.Click(sm.Buttons[0].gameObject);
		Host.Run(0.6f);
		// After 0.6 s the four buttons are expected at x = -2 with their y unchanged; the second
		// toggle below brings them back to x = 2.
		for (int i = 1; i < 5; i++) Near(new Vector3(-2, 4 - i, 0), sm.Buttons[i].localPosition);

		Host.Click(sm.Buttons[1].gameObject);
		Assert.False(bg.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("AudioBG"));
		// the music off leaves the sounds on
		int plays = click.plays;
		Host.Click(menu);
		Assert.Equal(plays + 1, click.plays);
		Host.Click(sm.Buttons[1].gameObject);
		Assert.True(bg.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("AudioBG"));

		SoundManager s = Scene.Sound;
		// Every sound source except the music; the sounds toggle must set each of them to volume 0
		// and back to 1.
		AudioSource[] all = { s.Vocal_AudioSource, s.Fx_AudioSource, click, s.Extra_AudioSource, s.SFX_Loop_AudioSource, s.SFX_Particle_AudioSource };
		Host.Click(sm.Buttons[2].gameObject);
		Assert.All(all, a => Assert.Equal(0, a.volume));
		Assert.Equal(0, PlayerPrefs.GetInt("AudioPlayer"));
		plays = click.plays;
		Host.Click(menu);
		// With the sounds off a menu click adds no play to the button source.
		Assert.Equal(plays, click.plays);
		Host.Click(sm.Buttons[2].gameObject);
		Assert.All(all, a => Assert.Equal(1, a.volume));
		Assert.Equal(1, PlayerPrefs.GetInt("AudioPlayer"));

		// Next and previous are expected to step one level up and down from level 2, loaded by the
		// menu click above.
		Host.Click(sm.Buttons[3].gameObject);
		Assert.Equal(3, Application.loadedLevel);
		Host.Click(sm.Buttons[4].gameObject);
		Assert.Equal(2, Application.loadedLevel);
		Host.Click(sm.Buttons[0].gameObject);
		Host.Run(0.6f);
		for (int i = 1; i < 5; i++) Near(new Vector3(2, 4 - i, 0), sm.Buttons[i].localPosition);

		// a new SoundManager keeps the music off and the sounds on, then the sounds off as they were saved
		bg = Music();
		// Written before Scene.Start so the freshly built SoundManager reads it when it starts.
		PlayerPrefs.SetInt("AudioBG", 0);
		Scene.Start();
		Assert.False(bg.isPlaying);
		Scene.Sound.ButtonClickSound();
		Assert.Same(Scene.Sound.ExtraBtnSound, Scene.Sound.Button_AudioSource.lastOneShot);
		bg = Music();
		PlayerPrefs.SetInt("AudioPlayer", 0);
		Scene.Start();
		Assert.True(bg.isPlaying);
		Scene.Sound.ButtonClickSound();
		// A null last one-shot means the click played nothing on the button source.
		Assert.Null(Scene.Sound.Button_AudioSource.lastOneShot);
		Assert.Equal(0, Scene.Sound.Extra_AudioSource.volume);
	}

	[Fact]
	public void Vibration()
	{
		// Vibration is checked through a real wrong answer in the Operations scene.
		OperationManger game = Scene.Operations();
		GameObject sw = Scene.Quad("Vibrate", null, 2, 4);
		CheckVibrate check = Scene.Add<CheckVibrate>(sw);
		check.VibrateOn = Scene.Texture("VibrateOn");
		check.VibrateOff = Scene.Texture("VibrateOff");
		// One frame lets CheckVibrate pick its texture from the saved setting before the first
		// check.
		Host.Frame();
		Material shown = sw.GetComponent<Renderer>().material;
		Assert.Equal("VibrateOn", shown.mainTexture.name);
		Host.Click(sw);
		Assert.Equal("VibrateOff", shown.mainTexture.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Vibrate"));

		Host.Click(GameObject.Find("Play"));
		Host.Run(1.2f);
		// RightSign + 1 modulo 4 is always a different sign than the right one, so this click is a
		// wrong answer; with vibration off Handheld.vibrations must stay 0.
		Host.Click(game.buttons[(OperationsTest.RightSign(game) + 1) % 4].gameObject);
		Assert.Equal("1", game.incorrectScoreMesh.text);
		Assert.Equal(0, Handheld.vibrations);

		Host.Click(sw);
		Assert.Equal("VibrateOn", shown.mainTexture.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Vibrate"));
		Host.Click(game.buttons[(OperationsTest.RightSign(game) + 1) % 4].gameObject);
		Assert.Equal(1, Handheld.vibrations);
	}

	[Fact]
	public void Buttons()
	{
		Scene.New();
		Receiver r = Scene.Add<Receiver>(Scene.Obj("Receiver"));
		// The button calls Receiver.Take with the int argument 7.
		ButtonDX b = Scene.Button("B", null, 0, 0, r, "Take", 7);
		Scene.Start();
		Transform child = b.ChildX.transform;
		Vector2 p = Host.ScreenPoint(b.gameObject);
		Host.Press(p);
		Host.Run(0.3f);
		// Held for 0.3 s, the button's child grows to 1.2 while nothing has fired yet; the call
		// happens only on release.
		Near(Vector3.one * 1.2f, child.localScale);
		Assert.Null(r.got);
		Host.Release(p);
		Assert.Equal(7, r.got);
		Host.Run(0.3f);
		Near(Vector3.one, child.localScale);

		// leaving while pressed shrinks it back and fires nothing
		r.got = null;
		Host.Press(p);
		Host.Run(0.3f);
		// Moving the pointer 300 pixels off the button while it is pressed counts as leaving it.
		Host.Move(p + new Vector2(0, 300));
		Host.Run(0.3f);
		Near(Vector3.one, child.localScale);
		Host.Release();
		Assert.Null(r.got);

		// With TriggerOn.Down the call fires on press, and the string argument replaces the int
		// one.
		b.triggerOn = ButtonDX.TriggerOn.Down;
		b.argType = ButtonDX.ARGTYPE.String;
		b.actionStrArg = "seven";
		Host.Press(p);
		Assert.Equal("seven", r.got);
		Host.Release(p);

		int calls = 0;
		// SetAction takes over from the serialized method: the counter rises and the receiver
		// stays untouched.
		b.SetAction(() => calls++);
		r.got = null;
		Host.Click(b.gameObject);
		Assert.Equal(1, calls);
		Assert.Null(r.got);

		// With InputX disabled a press neither scales nor calls; the flag is static, so it is
		// switched back for the tests that follow.
		InputX.enabled = false;
		Host.Press(p);
		Host.Run(0.3f);
		Near(Vector3.one, child.localScale);
		Host.Release(p);
		Assert.Equal(1, calls);
		InputX.enabled = true;
	}

	[Fact]
	public void Drag()
	{
		Scene.New();
		MyDragTest d = Scene.Add<MyDragTest>(Scene.Obj("MyDragTest"));
		d.cam = Scene.Cam;
		d.obj1 = Scene.Quad("obj1", null, 0, 0, 2).transform;
		GameObject add = Scene.Button("Add", null, -2, -4, d, "AddLisnter").gameObject;
		GameObject remove = Scene.Button("Remove", null, 0, -4, d, "RemoveDrag").gameObject;
		GameObject always = Scene.Button("Always", null, 2, -4, d, "AddCurrnlyDrag").gameObject;
		Scene.Start();
		// Converts a screen point to the world point at z = 2, the depth obj1 was placed at, so
		// positions compare on its plane.
		System.Func<float, float, Vector3> world = (x, y) => { Vector3 w = Scene.Cam.ScreenToWorldPoint(new Vector3(x, y)); w.z = 2; return w; };

		Host.Click(add);
		Host.Press(Host.ScreenPoint(d.obj1.gameObject));
		Host.Move(new Vector2(500, 500));
		Host.Run(1);
		Near(world(500, 500), d.obj1.position);
		// The drag area becomes the lower half of the screen in normalized units; y = 1000 of a
		// 1280-pixel screen is about 0.78, outside it, so obj1 must stay at the point reached
		// before.
		TouchDragManager.Instance.Drag2DRectNormalized = new Rect(0, 0, 1, 0.5f);
		Host.Move(new Vector2(200, 1000));
		Host.Run(1);
		Near(world(500, 500), d.obj1.position);
		Host.Release();
		// TouchDragManager.Instance is shared, so the full-screen area is restored before the next
		// steps.
		TouchDragManager.Instance.Drag2DRectNormalized = new Rect(0, 0, 1, 1);

		// After RemoveDrag, dragging obj1 must not move it from where the first drag left it.
		Host.Click(remove);
		Host.Press(Host.ScreenPoint(d.obj1.gameObject));
		Host.Move(new Vector2(200, 300));
		Host.Run(1);
		Host.Release();
		Near(world(500, 500), d.obj1.position);

		// AddCurrnlyDrag makes obj1 follow a press that starts away from it, at (100, 900).
		Host.Click(always);
		Host.Press(new Vector2(100, 900));
		Host.Move(new Vector2(600, 900));
		Host.Run(1);
		Near(world(600, 900), d.obj1.position);
		Host.Release();
	}

	static Touch Finger(float x, float y, TouchPhase phase = TouchPhase.Moved)
	{
		// Moved is the default so that a series of calls reads as one continuing gesture; only the
		// last call passes Ended.
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	[Fact]
	public void PinchAndRotate()
	{
		Scene.New();
		Transform map = Scene.Quad("Map", null, 0, -2).transform;
		Transform t = Scene.Quad("Photo", null, 0, 2).transform;
		Scene.Start();
		// Listeners are attached after Scene.Start, on the two quads the fingers will land on.
		map.AddScaleAndRotateListener();
		t.AddScaleAndRotateListener();
		float y = Host.ScreenPoint(t.gameObject).y, m = Host.ScreenPoint(map.gameObject).y;
		Host.SetTouches(Finger(260, y), Finger(460, y));
		// The fingers go from 200 to 400 pixels apart on the photo's row, so its scale is expected
		// to grow past 1.2.
		Host.SetTouches(Finger(160, y), Finger(560, y));
		Assert.True(t.localScale.x > 1.2f);
		// The fingers now form a vertical line instead of a horizontal one, a quarter turn, so the
		// photo's z angle is expected at 90 to two decimals.
		Host.SetTouches(Finger(360, y - 200), Finger(360, y + 200));
		Assert.Equal(90, t.localEulerAngles.z, 2);
		Host.SetTouches(Finger(360, y - 200, TouchPhase.Ended), Finger(360, y + 200, TouchPhase.Ended));

		// the next pinch works on the listener under the fingers: the map, not the photo
		Vector3 s = t.localScale;
		Host.SetTouches(Finger(260, m), Finger(460, m));
		Host.SetTouches(Finger(160, m), Finger(560, m));
		Assert.True(map.localScale.x > 1.2f);
		Near(s, t.localScale);

		// Once the map's listener is removed and the touches cleared, a wider pinch on the map
		// must leave its scale unchanged.
		map.RemoveCurrentListner();
		Host.SetTouches();
		s = map.localScale;
		Host.SetTouches(Finger(260, m), Finger(460, m));
		Host.SetTouches(Finger(0, m), Finger(720, m));
		Near(s, map.localScale);

		// On the 720x1280 screen each value is expected divided by the screen size: 360/720 = 0.5,
		// 640/1280 = 0.5, 720/720 = 1, 1280/1280 = 1.
		Rect r = new Rect(360, 640, 720, 1280).NormalizedToScreen();
		Assert.Equal(new[] { 0.5f, 0.5f, 1, 1 }, new[] { r.x, r.y, r.width, r.height });
	}

	[Fact]
	public void ScreenFitting()
	{
		Scene.New();
		// The test screen is 720x1280, so the ratio is 0.5625 and the inverse sizes are 1/720 and
		// 1/1280.
		Assert.Equal(720f / 1280, UIX.aspectRatio);
		Assert.Equal(1f / 720, UIX.inverseScreenWidth);
		Assert.Equal(1f / 1280, UIX.inverseScreenHeight);
		Reposition rep = Scene.Add<Reposition>(Scene.Obj("Left", null, -2, 3));
		rep.DoScaleAccToScreen = true;
		rep.horizontalAnchor = ButtonDX.HorizontalAnchor.Left;
		rep.cam = Scene.Cam;
		ButtonDX b = Scene.Button("Right", null, 2, 3, null, "");
		b.DoScalingAccordingToScreen = b.DoRepositionAccordingToScreen = true;
		b.horizontalAnchor = ButtonDX.HorizontalAnchor.Right;
		Transform bg = Scene.Obj("Background").transform;
		Scene.Add<ScreenSize>(bg.gameObject);
		Scene.Start();

		// With a 0.5625 aspect, move = 5 * (0.75 - 0.5625) = 0.9375: the left-anchored object is
		// expected to shift that far right and the right-anchored button the same far left, both
		// scaled to 0.75.
		float move = 5 * (0.75f - 720f / 1280);
		Near(new Vector3(-2 + move, 3, 0), rep.transform.position);
		Near(Vector3.one * 0.75f, rep.transform.localScale);
		Near(new Vector3(2 - move, 3, 0), b.transform.position);
		Near(Vector3.one * 0.75f, b.transform.localScale);
		// The background is expected 10 * 0.5625 = 5.625 wide and 10 high, with z scale 1.
		Near(new Vector3(10 * 720f / 1280, 10, 1), bg.localScale);
		// Disabling and enabling again must not scale a second time on top of 0.75.
		rep.gameObject.SetActive(false);
		rep.gameObject.SetActive(true);
		Near(Vector3.one * 0.75f, rep.transform.localScale);
		Texture2D shot = UIX.TakeScreenShot(Scene.Cam);
		Assert.Equal(new[] { 720, 1280 }, new[] { shot.width, shot.height });
	}

	[Fact]
	public void CurveSaving()
	{
		AnimationCurve c = new AnimationCurve(new Keyframe(0, 0, 0, 2), new Keyframe(0.5f, 1, 1, -1), new Keyframe(1, 0.25f));
		c.preWrapMode = WrapMode.PingPong;
		c.postWrapMode = WrapMode.Loop;
		// The round trip through a string must keep every keyframe with its tangents as well as
		// both wrap modes.
		AnimationCurve back = c.SerializeAnimationCurve().DeserializeAnimationCurve();
		Assert.Equal(c.keys, back.keys);
		Assert.Equal(WrapMode.PingPong, back.preWrapMode);
		Assert.Equal(WrapMode.Loop, back.postWrapMode);

		ObjectPoint p = new ObjectPoint { sX = 1, sY = 2, eX = 3, mX = 2, mY = 1, bX = new[] { 0, 3 }, bY = new[] { 2, 1 } };
		// The copy must be a new object whose fields, including both arrays, are strictly
		// equivalent to the original.
		ObjectPoint q = xSerialization<ObjectPoint>.Deserialize(xSerialization<ObjectPoint>.Serialize(p));
		Assert.NotSame(p, q);
		Assert.Equivalent(p, q, true);
	}

	[Fact]
	public void UniqueNumbers()
	{
		Scene.New();
		ColorDescp colors = Scene.Add<ColorDescp>(Scene.Obj("ColorDescp"));
		colors.max = 4;
		colors.len = 3;
		UniqueTest unique = Scene.Add<UniqueTest>(Scene.Obj("UniqueTest"));
		// Drawing 4 of 0..5 while leaving out 1 and 4 leaves exactly 0, 2, 3 and 5, so the result
		// is fully determined.
		unique.max = 6;
		unique.len = 4;
		unique.ExpactList = new[] { 1, 4 };
		Scene.Start();
		// the whole range drawn: every number once, the list's left out
		Assert.Equal(new[] { 0, 2, 3, 5 }, unique.UniqList.OrderBy(n => n));
		// Every round, the list and the drawn numbers together must hold each of 0..3 exactly
		// once.
		for (int round = 0; round < 20; round++, colors.GenrateNext())
			Assert.Equal(new[] { 0, 1, 2, 3 }, colors.UniqList.Concat(colors.MyRandomNos).OrderBy(n => n));
		// the whole range in the list leaves no number for the one drawn beside it
		colors.len = 4;
		// Run on a task with a 5 s limit so that a loop that never ends fails the test instead of
		// hanging it.
		Assert.True(System.Threading.Tasks.Task.Run(colors.GenrateNext).Wait(5000), "GenrateNext never ends");
		Assert.Equal(new[] { 0, 1, 2, 3 }, colors.UniqList.OrderBy(n => n));
		Assert.Empty(colors.MyRandomNos);
	}

	static WebserviceDemo Web(bool promotion)
	{
		Scene.New();
		// The promotion component is created before the demo so it exists when the demo starts and
		// looks it up.
		if (promotion) Scene.Add<PRIDALINPromotion>(Scene.Obj("Promotion"));
		WebserviceDemo w = Scene.Add<WebserviceDemo>(Scene.Obj("Web"));
		w.MoreBtn = Scene.Picture("More");
		w.moreBtnRenderr = w.MoreBtn.GetComponent<Renderer>();
		Scene.Start();
		return w;
	}

	[Fact]
	public void Promotion()
	{
		Web(false);
		// Without the promotion component the loaded level is expected to stay 0.
		Assert.Equal(0, Application.loadedLevel);
		WebserviceDemo w = Web(true);
		PRIDALINPromotion promo = PRIDALINPromotion.Instance;
		// The demo is expected to hand its more button renderer to the promotion instance.
		Assert.Same(w.moreBtnRenderr, promo.moreBtnRenderer);
		Host.Run(1);
		Assert.False(w.MoreBtn.activeSelf);
		// The more button stays hidden until the promotion reports its textures loaded.
		promo.TexturesLoaded();
		Assert.True(w.MoreBtn.activeSelf);

		GameObject a = Scene.Obj("StartAlert");
		PRIDALINStartAlert alert = Scene.Add<PRIDALINStartAlert>(a);
		GameObject cp = Scene.Obj("CommonParent", a);
		alert.CommonParent = cp.transform;
		alert.Title = Scene.Text("Title", cp);
		alert.Message = Scene.Text("Message", cp);
		alert.No = Scene.Text("No", cp);
		alert.Yes = Scene.Text("Yes", cp);
		alert.TitleRenderer = Scene.Picture("Header", cp).GetComponent<Renderer>();
		alert.ButtonRenderer = Scene.Picture("Button", cp).GetComponent<Renderer>();
		alert.MainBGRenderer = Scene.Picture("BG", cp).GetComponent<Renderer>();
		alert.ThisCamera = Scene.Add<Camera>(Scene.Obj("Camera", a));
		// One frame is expected to hide the alert root before it is shown.
		Host.Frame();
		Assert.False(a.activeSelf);

		AlertData d = new AlertData { url = "http://games.example/new", gameName = "New Game", buttonNoText = "Later", buttonYesText = "Get",
			backGroundMessage = "Hi", headerTextColor = Color.red, buttonTextColor = Color.blue, headerColor = Color.green,
			buttonColor = Color.yellow, backGroundColor = Color.gray, backGroundTextColor = Color.black };
		alert.Show(d);
		Assert.True(a.activeSelf);
		Assert.False(promo.IsPromotionalInputDisabled);
		Assert.False(PRIDALINAdmanager.Instance.adsShown);
		// With the short message "Hi" the alert is expected to show a fixed message instead of it.
		Assert.Equal(new[] { "New Game", "Later", "Get", "FREE for Limited Time!!\nDownload Now?" },
			new[] { alert.Title.text, alert.No.text, alert.Yes.text, alert.Message.text });
		// The Yes and No texts both take buttonTextColor; the renderers take the header, button
		// and background colours.
		Assert.Equal(new[] { Color.red, Color.blue, Color.blue, Color.green, Color.yellow, Color.gray, Color.black },
			new[] { alert.Title.color, alert.Yes.color, alert.No.color, alert.TitleRenderer.sharedMaterial.color,
				alert.ButtonRenderer.sharedMaterial.color, alert.MainBGRenderer.sharedMaterial.color, alert.Message.color });
		d.backGroundMessage = "Brand new. Free today.";
		alert.Show(d);
		// Each sentence of the message is expected on its own line: "Brand new." then " Free
		// today.".
		Assert.Equal("Brand new.\n Free today.\n", alert.Message.text);

		// The 1.6 s wait lets the alert finish opening and the 1.1 s one lets it close; only then
		// do the ad and input flags change.
		Host.Run(1.6f);
		alert.Close();
		Host.Run(1.1f);
		Assert.False(a.activeSelf);
		Assert.True(PRIDALINAdmanager.Instance.adsShown);
		Assert.True(promo.IsPromotionalInputDisabled);

		alert.Show(d);
		Host.Run(1.6f);
		alert.Action();
		Assert.Equal(d.url, Application.openedURL);

		alert.Message.text = "Download this new game now";
		// At width 1.2 the five words are expected to wrap into three lines of two words each,
		// compared after trimming.
		alert.SetText(alert.Message, 1.2f);
		Assert.Equal(new[] { "Download", "this new", "game now" }, alert.Message.text.Split('\n').Select(l => l.Trim()));
	}

	[Fact]
	public void SmallHelpers()
	{
		Scene.New();
		ViewManager.initialized = false;
		ViewManager.Instance.Init();
		Assert.True(ViewManager.initialized);
		// A second Init keeps the flag set.
		ViewManager.Instance.Init();
		Assert.True(ViewManager.initialized);

		Oriantation o = Oriantation.Instance;
		Assert.NotNull(o);
		Assert.Same(o, Oriantation.Instance);

		Scene.Add<ClearTheGL>(Scene.Obj("GL"));
		Scene.Start();
		int clears = GL.clears;
		Host.Frames(5);
		// ClearTheGL is expected to clear once per frame: five frames, five clears.
		Assert.Equal(clears + 5, GL.clears);
	}
}
