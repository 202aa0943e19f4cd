// The example's start: the game's server stand-in on 127.0.0.1 (port: first argument, else 8090),
// the game's scene, then one command a line from standard input, each followed by a frame and
// the texts of the active labels. Frames run in real time:
//   tap PATH            a tap on the object at PATH, e.g. "tap /UI Root/Heart"
//   send PATH METHOD    GameObject.SendMessage(METHOD) to the object at PATH
//   wait SECONDS        frames of 0.1 s for that long
using System;
using GameServer;
using UnityEngine;

int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
PvPServer server = new PvPServer(port);
server.Start();
GameScene.Build("http://127.0.0.1:" + port);
GameScene.frameMilliseconds = 100;
GameScene.Run(0.1f);
GameScene.Print();

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', 2);
	string target = words.Length > 1 ? words[1] : "";
	int cut = target.LastIndexOf(' ');
	GameObject go = GameObject.Find(words[0] == "send" && cut > 0 ? target.Substring(0, cut) : target);
	Console.WriteLine("> " + line);
	if (words[0] == "wait")
		GameScene.Run(float.Parse(target));
	else if (go == null)
		Console.WriteLine("No object at " + target);
	else if (words[0] == "tap")
		UICamera.Tap(go);
	else if (words[0] == "send")
		go.SendMessage(target.Substring(cut + 1));
	GameScene.Run(0.1f);
	GameScene.Print();
}
server.Stop();
