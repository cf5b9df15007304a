using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example host anew at the HomeScene scene and plays it with typed commands.
public abstract class Play : IDisposable
{
	// The game's server is asked through a proxy on this machine, never at the address the code names.
	protected const int ServerPort = 18571;
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	static Play()
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ServerPort);
	}

	protected Play()
	{
		Console.SetOut(output);
		Engine.Reset();
		GameContex.numScore = 0;
		GameContex.numCoin = 0;
		GameContex.numLifes = 3;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
		GameContex.isBonusThenClickUnityAds = false;
		GameContex.numShowUnityads = 0;
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static string D(string text)
	{
		return EncryptManager.getInstance().decode(text);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Host.Execute(line);
	}

	protected static GameObject Obj(string name)
	{
		return Engine.Live(true).Find(go => go.name == name);
	}

	protected static string Text(string name)
	{
		return Obj(name).GetComponent<UILabel>().text;
	}

	protected static bool Shown(string name)
	{
		GameObject go = Obj(name);
		return go != null && go.active;
	}

	protected static string Scene {
		get { return Engine.SceneName; }
	}

	protected static Transform Hero {
		get { return Obj("Player").transform; }
	}

	protected static MainScene Main {
		get { return MainScene.Instance; }
	}

	// From the home screen, which clears the power-ups, to a running level with these.
	protected static void ToLevel(bool big = false, bool shooting = false)
	{
		Do("frames 1");
		GameContex.isSupperMario = big;
		GameContex.isShooting = shooting;
		Do("click HomeButton ButtonPlay", "frames 1", "click ReadyScene ButtonPlay", "frames 2");
	}

	// Puts the hero somewhere on the course, as the player would have walked there.
	protected static void Place(float x, float y = 0.5f)
	{
		Hero.position = new Vector3(x, y);
		Do("frames 2");
	}

	protected static void Jump(int frames = 60)
	{
		Do("key UpArrow", "frames 1", "unkey UpArrow", "frames " + frames);
	}

	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
}
