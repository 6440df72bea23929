/*
 * Drives the game from standard input. After the Cover scene is built, the first word of each line
 * selects one of five actions: a key press, an axis value, a wait, a scene request, or a public
 * method on a named object. A failing line prints its error, and every nonblank line is then
 * followed by one frame and a new print. Input ends on quit, at end of input, or once
 * Application.quitting is raised.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Reads one command a line, runs a frame, then prints the screen.
bool quit = false;
Application.quitting += () => quit = true;
Scenes.Load("Cover");
Print();
for(string line; !quit && (line = Console.ReadLine()) != null;)
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(w.Length == 0) continue;
	try
	{
		switch(w[0])
		{
			case "quit": return;
			// The key counts as pressed for one frame only, since each Step clears Input.keys.
			case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1])); break;
			// An axis keeps its value until it is set again, so axis Vertical 1 holds the throttle
			// open frame after frame.
			case "axis": Input.axes[w[1]] = float.Parse(w[2], CultureInfo.InvariantCulture); break;
			case "wait": Scenes.Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "scene": SceneManager.LoadScene(w[1]); break;
			default: CallMethod(w); break;
		}
	}
	catch(Exception e)
	{
		Console.WriteLine("error: " + e.Message);
	}
	Scenes.Frame();
	Print();
}

static void CallMethod(string[] w)
{
	GameObject go = Scenes.Find(w[0]) ?? throw new Exception("no object " + w[0]);
	if(w[1] == "BuySucceeded") throw new Exception("purchases come from billing alone");
	foreach(Component c in go.GetComponents<Component>())
	{
		// A method matches by name, and then either by its parameter count or by a last array
		// parameter that takes all the remaining words; the first component with a match wins.
		MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == w[1] && (x.GetParameters().Length == w.Length - 2
			|| x.GetParameters().LastOrDefault()?.ParameterType.IsArray == true));
		if(m == null) continue;
		ParameterInfo[] ps = m.GetParameters();
		// For example, paints DefaultOnCilic 2 passes the int 2, while Transform and GameObject
		// parameters take object names.
		object[] args = ps.Select((p, i) => p.ParameterType.IsArray
			? Array(p.ParameterType.GetElementType(), w.Skip(i + 2).ToArray()) : Arg(p.ParameterType, w[i + 2])).ToArray();
		m.Invoke(c, args);
		return;
	}
	throw new Exception("no method " + w[1] + " on " + w[0]);
}

static Array Array(Type type, string[] words)
{
	Array a = System.Array.CreateInstance(type, words.Length);
	for(int i = 0; i < words.Length; i++) a.SetValue(Arg(type, words[i]), i);
	return a;
}

static object Arg(Type type, string word) => type == typeof(Transform) ? Scenes.Find(word).transform
	: type == typeof(GameObject) ? Scenes.Find(word) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);

static void Print()
{
	foreach(GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
	{
		foreach(Text t in o.GetComponents<Text>()) if(o.transform.localScale.x > 0) Console.WriteLine($"{o.name}: {t.text}");
		foreach(Toggle t in o.GetComponents<Toggle>()) Console.WriteLine($"{o.name}: {(t.isOn ? "on" : "off")}");
		foreach(UITween u in o.GetComponents<UITween>()) if(o.transform.localScale.x > 0) Console.WriteLine($"[{o.name}]");
		foreach(Animator a in o.GetComponents<Animator>()) Console.WriteLine($"{o.name}: {a.state}");
		foreach(Renderer r in o.GetComponents<Renderer>()) Console.WriteLine($"{o.name}: {r.material.color}");
		if(o.name.EndsWith("(Clone)")) Console.WriteLine($"model {o.name}");
	}
	Console.WriteLine("--");
}
