/*
 * Plays the host's part for a text-driven run of the game. Start puts the first-scene text under
 * the first level name and one shared layout under every other level name, loads the first scene
 * and runs one frame. Main then passes each input line to Do until input ends. Do finds the named
 * active object and drives it: it sends messages, sets positions or velocities, destroys objects
 * or runs frames. Show prints one line per active object with what a player would see.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part, playing the engine's role: holds the first scene and the one layout that every
/// level name loads, starts on the first scene, runs frames, and takes the commands in README.md.
/// </summary>
public static class Program {

	/// <summary>
	/// Each line is one object: its name, an optional #tag, then component type names; Build reads
	/// words with = as field values. The raw literal drops the common tab indentation, so every
	/// line starts at its name.
	/// </summary>
	const string FirstScene = """
		Camera#MainCamera AudioSource
		StartGame StartGame
		""";

	/// <summary>
	/// Build sets the name=value words only after every object of the text exists, so a value may
	/// name a later line, as lapLabel=LapLabel does. Two extra leading spaces nest a line under the
	/// last shallower one, and a trailing ! starts the object inactive. For example,
	/// position=20,0,10 becomes Vector3(20, 0, 10) on the Transform.
	/// </summary>
	const string Level = """
		Player#Player Rigidbody MyCarControl RaceManangerClient SteeringControl spark=Spark healthBar=HealthBar activeSmoke=Smoke activeFire=Fire wheelsTransform=Wheels wheelColliderTransform=WheelColliders lapLabel=LapLabel
		  Wheels
		    WheelFL
		    WheelFR
		    WheelRL
		    WheelRR
		  WheelColliders
		  Smoke!
		  Fire!
		Opponent1#Opponent Rigidbody RaceManangerClient position=20,0,10
		Opponent2#Opponent Rigidbody RaceManangerClient position=-20,0,30
		RaceMananger RaceMananger opponents=Opponent1,Opponent2
		ParkingLot BoxCollider position=10,0,50
		Sea#Sea BoxCollider
		FinishLine0 BoxCollider
		FinishLine1 BoxCollider
		FinishLine2 BoxCollider
		FinishLine3 BoxCollider
		Map Map mainMap=MainMap MapCordinates=MinX,MinZ,MaxX,MaxZ
		  MainMap RawImage position=500,300,0 sizeDelta=400,400
		  MinX position=-100,0,0
		  MinZ position=0,0,-100
		  MaxX position=100,0,0
		  MaxZ position=0,0,100
		HealthBar UISlider sliderValue=1
		LapLabel UILabel
		TimerLabel UILabel
		Timer Timer timerLabel=TimerLabel
		Arrow RotateArrow
		PauseButton SubMenuListener
		Camera#MainCamera AudioSource SoundManager collisionAudioSource=CollisionSound winningSoundAudioSource=WinningSound failSoundAudioSource=FailSound DestructionSoundAudioSource=DestructionSound collision=collision winningSound=winning failSound=fail DestructionSound=destruction
		  CollisionSound AudioSource
		  WinningSound AudioSource
		  FailSound AudioSource
		  DestructionSound AudioSource
		""";

	public static void Main() {
		Start();
		// ReadLine returns null at the end of input, which ends the run.
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Loads the first scene and runs a frame.</summary>
	public static void Start() {
		Engine.scenes[Constants.LevelsName[0]] = FirstScene;
		// Every level name after the first maps to the same layout, so any level that a script
		// loads builds these objects.
		foreach (var level in Constants.LevelsName.Skip(1)) Engine.scenes[level] = Level;
		Application.LoadLevel(Constants.LevelsName[0]);
		// LoadLevel only builds the objects and calls Awake; Start and Update run inside
		// Engine.Frame.
		Engine.Frame();
	}

	public static void Do(string line) {
		// For example, "place Player 10 0 52 0 90 0" gives the command, the object name, then the
		// position and the angles.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		var go = w.Length > 1 ? GameObject.Find(w[1]) : null;
		// Find skips inactive and destroyed objects, so an object under an inactive parent is
		// reported as missing.
		if (w[0] != "wait" && w[0] != "show" && !go) {
			Console.WriteLine("no active object " + (w.Length > 1 ? w[1] : ""));
			return;
		}
		switch (w[0]) {
		case "click":
			go.SendMessage("OnClick");
			break;
		case "wait":
			// Frames count 1/60 s whatever the time scale. "wait 0.1" runs Math.Round(6.0) = 6
			// frames, and "wait 1.9" runs 114.
			for (int i = (int)Math.Round(Number(w[1]) * 60); i > 0; i--) Engine.Frame();
			break;
		case "place":
			go.transform.position = Vector(w, 2);
			// With only a position given, w has five words and the angles stay as they were.
			if (w.Length > 5) go.transform.eulerAngles = Vector(w, 5);
			break;
		case "speed":
			go.rigidbody.velocity = Vector(w, 2);
			break;
		case "send":
			var other = w.Length > 3 ? GameObject.Find(w[3]) : null;
			// OnCollisionEnter gets a Collision with one contact at the other object's position.
			// OnTrigger messages get the other object's first Collider, and any other message gets
			// null. The first two paths need a fourth word naming an active object.
			if (w[2] == "OnCollisionEnter")
				go.SendMessage(w[2], new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = other.transform.position } } });
			else
				go.SendMessage(w[2], w[2].StartsWith("OnTrigger") ? other.GetComponent<Collider>() : null);
			break;
		case "destroy":
			UnityEngine.Object.Destroy(go);
			break;
		case "show":
			foreach (var root in Engine.scene.Where(g => !g.transform.parent && g.activeInHierarchy)) Show(root.transform, "");
			// A key that was never saved prints as 0, the default passed to GetInt.
			Console.WriteLine(string.Join(" ", new[] { "UnlockedLevels", "CurrentLevel", "RateUsStatus" }.Select(key => key + "=" + PlayerPrefs.GetInt(key, 0))));
			break;
		default:
			Console.WriteLine("unknown command " + w[0]);
			break;
		}
	}

	/// <summary>An active object with its tag, position, scale and widget state, then its active children.</summary>
	static void Show(Transform t, string indent) {
		var go = t.gameObject;
		// The tag, position, angles and x scale are printed only when they differ from the
		// defaults, so a plain object prints as its name alone.
		string state = indent + go.name + (go.tag == "Untagged" ? "" : "#" + go.tag);
		if (t.position.magnitude > 0) state += " at " + t.position;
		if (t.eulerAngles.magnitude > 0) state += " angles " + t.eulerAngles;
		if (t.localScale.x != 1) state += " scale " + t.localScale;
		if (go.GetComponent<UILabel>() is UILabel label) state += " text \"" + label.text + "\"";
		// The invariant culture prints 0.5 with a dot on any machine.
		if (go.GetComponent<UISlider>() is UISlider slider) state += " slider " + slider.sliderValue.ToString(CultureInfo.InvariantCulture);
		if (go.GetComponent<UIFilledSprite>() is UIFilledSprite bar) state += " fill " + bar.fillAmount.ToString(CultureInfo.InvariantCulture);
		if (go.GetComponent<UISprite>() is UISprite sprite) state += " sprite " + sprite.spriteName;
		if (go.GetComponent<UIImageButton>() is UIImageButton button) state += " button " + button.normalSprite + "/" + button.hoverSprite + "/" + button.pressedSprite;
		if (go.GetComponent<AudioSource>() is AudioSource source && source.mute) state += " muted";
		Console.WriteLine(state);
		// Only active children are visited, in the order they were parented, two spaces deeper per
		// level.
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
	}

	/// <summary>
	/// Input numbers use a dot for decimals whatever the locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Reads three words starting at index from: place passes 2 for the position and 5 for the
	/// angles.
	/// </summary>
	static Vector3 Vector(string[] w, int from) => new Vector3(Number(w[from]), Number(w[from + 1]), Number(w[from + 2]));
}
