// The example host: starts the game's server stand-in, loads IntroScene, then plays a player's
// input from standard input a line at a time and prints what the game and the stand-ins print.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Must come before the first LoadLevel: Runner.Load builds a scene by looking its name up in
// Runner.Scenes, and an unregistered name throws KeyNotFoundException.
Scenes.Register();
using GameServer.Server server = new GameServer.Server(Runner.GameServer);
// LoadLevel only records the name. The scene is built at the end of the first of these frames, and
// the next two frames run its Start and Update.
Application.LoadLevel("IntroScene");
Runner.Frames(3);

string line;
while ((line = Console.ReadLine()) != null) {
	// The first word is the command and the rest, after one space, is arg: "click Menu Open" gives
	// "click" and "Menu Open". A bare "back" gives an empty arg.
	string command = line.Split(' ')[0], arg = line.Length > command.Length ? line.Substring(command.Length + 1) : "";
	try {
		switch (command) {
			case "load": Application.LoadLevel(arg); break;
			case "back": Runner.Press(KeyCode.Escape); break;
			case "click": Find(arg.Split(' ')[0]).SendMessage(arg.Split(' ')[1]); break;
			case "name": GameManager._obj.m_userName = arg; break;
			case "hit": Find(arg).SendMessage("OnTriggerEnter2D", new GameObject("ballHit").AddComponent<Collider2D>()); break;
			// Seconds become whole frames, rounded up: 0.05 s is 2.5 frames of 0.02 s, so three
			// frames run.
			case "wait": Runner.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "show": Show(Find(arg).transform, ""); break;
			default: Console.WriteLine("[host] commands: load SCENE, back, click OBJECT METHOD, name TEXT, hit OBJECT, wait SECONDS, show OBJECT"); break;
		}
	} catch (Exception e) {
		Console.WriteLine("[host] " + e.GetType().Name + ": " + e.Message);
	}
	Runner.Frames(3);
}

static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

static void Show(Transform t, string indent) {
	GameObject g = t.gameObject;
	Text text = g.GetComponent<Text>();
	Sprite sprite = g.GetComponent<Image>()?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
	Console.WriteLine(indent + g.name + (g.activeSelf ? " active" : " inactive") + " scale " + t.localScale
		+ (t is RectTransform r ? " pos " + r.anchoredPosition : " position " + t.position)
		+ (text != null ? " text \"" + text.text + "\"" : "") + (sprite != null ? " sprite " + sprite.name : "")
		+ (g.GetComponent<AudioSource>()?.mute == true ? " muted" : ""));
	for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
}
