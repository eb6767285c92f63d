using UnityEngine;
using OBTATIA;
using PRIDALIN;

// The scene pieces every game needs, built as Unity's inspector would hold them: a camera, a
// SoundManager with its seven sources, a TimeUp_Over with its screen, and ButtonDX buttons.
// Everything is made under an inactive root, so that Awake runs once the fields are set (Start()).
public static partial class Scene
{
	public static GameObject Root;
	public static SoundManager Sound;
	public static TimeUp_Over TimeUp;
	public static Camera Cam;

	public static void New()
	{
		Host.Reset();
		InputX.enabled = true;
		Root = new GameObject("Scene");
		Root.SetActive(false);
		// At z -10, facing the objects placed at z 0.
		Cam = Add<Camera>(Obj("Main Camera", null, 0, 0, -10));
		Sound = Add<SoundManager>(Obj("SoundManager"));
		Sound.Vocal_AudioSource = Add<AudioSource>(Sound.gameObject);
		Sound.Fx_AudioSource = Add<AudioSource>(Sound.gameObject);
		Sound.Button_AudioSource = Add<AudioSource>(Sound.gameObject);
		Sound.BG_AudioSource = Add<AudioSource>(Sound.gameObject);
		Sound.Extra_AudioSource = Add<AudioSource>(Sound.gameObject);
		Sound.SFX_Loop_AudioSource = Add<AudioSource>(Sound.gameObject);
		Sound.SFX_Particle_AudioSource = Add<AudioSource>(Sound.gameObject);
		Sound.ExtraBtnSound = Clip("click");
		TimeUp = Add<TimeUp_Over>(Obj("TimeUp_Over"));
		// z -5 puts the screen between the camera and the play at z 0.
		TimeUp.CompleteScreen = Obj("CompleteScreen", TimeUp.gameObject, 0, 0, -5);
		TimeUp.TitleText = Text("Title", TimeUp.CompleteScreen);
		TimeUp.CorrectText = Text("Correct", TimeUp.CompleteScreen);
		TimeUp.IncorrectText = Text("Incorrect", TimeUp.CompleteScreen);
		// Hidden until time is up.
		TimeUp.CompleteScreen.SetActive(false);
	}

	// The complete screen's Replay and Next buttons, calling the game's own methods
	public static void CompleteButtons(MonoBehaviour game, string replay, string next)
	{
		Button("Replay", TimeUp.CompleteScreen, -1, -2, game, replay);
		Button("Next", TimeUp.CompleteScreen, 1, -2, game, next);
	}

	// Activates the scene: Awake and OnEnable now, Start on the first frame
	public static void Start()
	{
		Root.SetActive(true);
		Host.Frame();
	}

	public static T Add<T>(GameObject g) where T : Component
	{
		return g.AddComponent<T>();
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// With no parent given, the object goes under Root and stays inactive until Start.
		g.transform.parent = (parent ?? Root).transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A unit quad that can be seen: a renderer with its own material
	public static GameObject Picture(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Obj(name, parent, x, y, z);
		// A new material for each object, so no two pictures share one.
		Add<MeshRenderer>(g).sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
		return g;
	}

	// A picture that can be hit: with a box collider
	public static GameObject Quad(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Picture(name, parent, x, y, z);
		Add<BoxCollider>(g);
		return g;
	}

	public static TextMesh Text(string name, GameObject parent, string text = "", float x = 0, float y = 0)
	{
		TextMesh t = Add<TextMesh>(Obj(name, parent, x, y));
		t.text = text;
		return t;
	}

	public static Texture2D Texture(string name, int width = 64, int height = 64)
	{
		return new Texture2D(width, height) { name = name };
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip(name);
	}

	// A ButtonDX with its "_Child" picture, calling reference.method with an int or a string
	public static ButtonDX Button(string name, GameObject parent, float x, float y, MonoBehaviour reference, string method, int arg = 0, string strArg = null)
	{
		GameObject g = Obj(name, parent, x, y);
		Add<BoxCollider>(g);
		ButtonDX b = Add<ButtonDX>(g);
		// ChildX is the button's visible picture.
		b.ChildX = Picture("_Child", g);
		b.reference = reference;
		b.method = method;
		b.actionIntArg = arg;
		b.triggerOn = ButtonDX.TriggerOn.Click;
		// argType is switched to String only when strArg is given. Otherwise the int arg is what
		// the button holds.
		if (strArg != null)
		{
			b.argType = ButtonDX.ARGTYPE.String;
			b.actionStrArg = strArg;
		}
		return b;
	}

	// What most games' scenes hold, set on the manager's fields of these names: the help screen with Play,
	// the black background, the play area, the score board with the timer and the two scores (named here)
	public static GameObject Frame(MonoBehaviour game, string right = "correctScoreMesh", string wrong = "incorrectScoreMesh")
	{
		// GetField finds public fields only. A name the manager lacks returns null, and SetValue
		// then throws.
		void Set(string field, object value) => game.GetType().GetField(field).SetValue(game, value);
		GameObject help = Obj("HelpScreen"), area = Obj("PlayArea"), board = Obj("ScoreBoard");
		Set("helpScreen", help.transform);
		Set("helpScreenTarget", Obj("HelpTarget", null, 0, 12).transform);
		Set("playCollider", Button("Play", help, 0, -3, game, "StartGame").GetComponent<BoxCollider>());
		Set("blackBg", Obj("BlackBg"));
		Set("playArea", area);
		Set("scoreBoard", board);
		Set(right, Text("Correct", board));
		Set(wrong, Text("Incorrect", board));
		Set("startTimer", Obj("Timer", board).transform);
		Transform end = Obj("TimerEnd", board).transform;
		end.localScale = Vector3.one * 1.2f;
		Set("endTimer", end);
		Set("timerDigit", Text("TimerDigit", board));
		// Play area and score board start hidden.
		area.SetActive(false);
		board.SetActive(false);
		return area;
	}

	// The Operations scene (OperationManger): Play, the four sign buttons (+ - * /), Replay and Next
	public static OperationManger Operations()
	{
		New();
		OperationManger game = Add<OperationManger>(Obj("OperationManger"));
		GameObject area = Frame(game);
		game.equation = Obj("Equation", area);
		game.digit1 = Text("Digit1", game.equation);
		game.digit2 = Text("Digit2", game.equation);
		game.answer = Text("Answer", game.equation);
		// The equation's start lies 5 to the right of its end at x 0.
		game.equationStartPos = Obj("EquationStart", null, 5, 2).transform;
		game.equationEndPos = Obj("EquationEnd", null, 0, 2).transform;
		string[] signs = { "Plus", "Minus", "Multiply", "Divide" };
		game.buttons = new Transform[4];
		for (int i = 0; i < 4; i++)
			game.buttons[i] = Button(signs[i], area, -1.5f + i, -2, game, "CheckSign", i).transform;
		game.SFX_Correct = Clip("correct");
		game.SFX_Incorrect = Clip("incorrect");
		game.SFX_PlayButton = Clip("play");
		game.SFX_PopUp = Clip("popup");
		CompleteButtons(game, "ReplayGame", "Action_btnNextLevel");
		Start();
		return game;
	}
}
