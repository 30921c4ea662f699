// The start: builds the scenes from code, loads one (menu by default) and reads commands, one a
// line, from standard input: load SCENE, run SECONDS, call OBJECT TYPE.METHOD [ARGS...] and
// get OBJECT TYPE.MEMBER. At the end of input PlayerPrefs are saved, as on quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Get adds these flags to DeclaredOnly so it reaches private and protected fields and
	/// properties as well as public ones.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "menu";
		// The name is checked before Register, so an unknown scene exits with 1 and nothing is
		// built.
		if (!Scenes.Names.Contains(scene)) {
			Console.WriteLine("unknown scene " + scene + "; the scenes are " + string.Join(", ", Scenes.Names));
			return 1;
		}
		Scenes.Register();
		// The books folder sits beside the program's files, not in the working directory, so input
		// can be piped from anywhere.
		LANRIDORCloud.BooksFolder = Path.Combine(AppContext.BaseDirectory, "books");
		Host.LoadScene(scene);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
		Host.Quit();
		return 0;
	}

	/// <summary>Runs one command line; what goes wrong is said in one line.</summary>
	public static void Run(string line)
	{
		// Splits on spaces but keeps a quoted run whole, without its quotes: call A B.Say "two
		// words" gives call, A, B.Say and two words. An empty pair of quotes gives an empty word.
		string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		// Blank lines and lines whose first word starts with # are skipped, so command files can
		// hold comments.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		try {
			// Each command needs its exact word count. For run, seconds become frames at 60 a
			// second, so run 1.5 steps 90 frames and run 0.001 rounds to none.
			if (w[0] == "load" && w.Length == 2) {
				if (Scenes.Names.Contains(w[1])) Host.LoadScene(w[1]);
				else Console.WriteLine("unknown scene " + w[1]);
			}
			else if (w[0] == "run" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s))
				Host.Step((int)Math.Round(s * 60));
			else if (w[0] == "call" && w.Length >= 3) Call(w[1], w[2], w.Skip(3).ToArray());
			else if (w[0] == "get" && w.Length == 3) Get(w[1], w[2]);
			else Console.WriteLine("unknown command: " + line.Trim());
		}
		catch (CommandException e) {
			// Only CommandException is caught here; any other exception leaves Run.
			Console.WriteLine(e.Message);
		}
	}

	class CommandException : Exception
	{
		public CommandException(string message) : base(message) { }
	}

	/// <summary>The component TYPE (or the GameObject itself) on the scene object named OBJECT, active or not.</summary>
	static object Target(string objectName, string typeName)
	{
		GameObject go = Host.FindAny(objectName);
		if (go == null) throw new CommandException("no object named " + objectName);
		if (typeName == "GameObject") return go;
		// Takes the first component, in Host.Components order, whose class or any base class has
		// that simple name.
		Component c = Host.Components(go).FirstOrDefault(x => IsA(x.GetType(), typeName));
		if (c == null) throw new CommandException(objectName + " has no component " + typeName);
		return c;
	}

	/// <summary>The class or one it derives from, as GetComponent finds it.</summary>
	static bool IsA(Type t, string name)
	{
		// Compares only the simple name, with no namespace, so naming a base class matches every
		// component derived from it.
		for (; t != null; t = t.BaseType) if (t.Name == name) return true;
		return false;
	}

	static void Call(string objectName, string typeMethod, string[] args)
	{
		int dot = typeMethod.IndexOf('.');
		if (dot < 0) throw new CommandException("expected TYPE.METHOD, not " + typeMethod);
		object target = Target(objectName, typeMethod.Substring(0, dot));
		string name = typeMethod.Substring(dot + 1);
		// Chooses an overload by word count, with a Vector2 counting as two words: Move(Vector2,
		// float) takes three. Only public instance methods qualify, and the first match wins.
		MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault(x => x.Name == name && x.GetParameters().Sum(p => p.ParameterType == typeof(Vector2) ? 2 : 1) == args.Length);
		if (m == null) throw new CommandException(typeMethod + " has no public method taking " + args.Length + " argument(s)");
		int i = 0;
		// i is shared by reference, so a Vector2 parameter consumes two words and the next
		// parameter starts after them.
		object[] values = m.GetParameters().Select(p => Parse(p.ParameterType, args, ref i)).ToArray();
		object result;
		try {
			result = m.Invoke(target, values);
		}
		catch (TargetInvocationException e) {
			// Reflection wraps the method's own exception, so the inner one is reported.
			throw new CommandException(typeMethod + " failed: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
		if (m.ReturnType != typeof(void)) Console.WriteLine(Show(result));
		// The UI event ran inside a frame; its end applies pending destroys and scene loads.
		Host.EndFrame();
	}

	static object Parse(Type t, string[] args, ref int i)
	{
		string a = args[i++];
		CultureInfo inv = CultureInfo.InvariantCulture;
		try {
			if (t == typeof(Vector2)) return new Vector2(float.Parse(a, inv), float.Parse(args[i++], inv));
			if (t == typeof(string)) return a;
			if (t == typeof(int)) return int.Parse(a, inv);
			if (t == typeof(float)) return float.Parse(a, inv);
			if (t == typeof(bool)) return bool.Parse(a);
		}
		catch (FormatException) {
			throw new CommandException("not a " + t.Name + ": " + a);
		}
		// A GameObject or component parameter is given as an object name and resolved like the
		// command's own target: call A B.Hit Player passes Player's component of Hit's parameter
		// type.
		if (t == typeof(GameObject)) return Target(a, "GameObject");
		if (typeof(Component).IsAssignableFrom(t)) return Target(a, t.Name);
		throw new CommandException("cannot pass a " + t.Name);
	}

	/// <summary>Prints a field or property, or a path of them, such as GameManager.playerInfo.LevelCurrent.</summary>
	static void Get(string objectName, string path)
	{
		string[] parts = path.Split('.');
		if (parts.Length < 2) throw new CommandException("expected TYPE.MEMBER, not " + path);
		object value = Target(objectName, parts[0]);
		foreach (string member in parts.Skip(1)) {
			if (value == null) throw new CommandException(path + ": null before " + member);
			Type t = value.GetType();
			FieldInfo f = null;
			PropertyInfo p = null;
			// DeclaredOnly on each base class in turn finds private members that a base class
			// declares. At each level a field wins over a property, and the nearest class wins
			// overall.
			for (Type b = t; b != null && f == null && p == null; b = b.BaseType) {
				f = b.GetField(member, Members | BindingFlags.DeclaredOnly);
				p = f == null ? b.GetProperty(member, Members | BindingFlags.DeclaredOnly) : null;
			}
			if (f == null && p == null) throw new CommandException(t.Name + " has no member " + member);
			value = f != null ? f.GetValue(value) : p.GetValue(value);
		}
		Console.WriteLine(path + " = " + Show(value));
	}

	static string Show(object v)
	{
		// A destroyed Unity object compares equal to null through its overloaded ==, so it prints
		// as null even though the reference is set.
		if (v == null || (v is UnityEngine.Object o && o == null)) return "null";
		if (v is IFormattable fm) return fm.ToString(null, CultureInfo.InvariantCulture);
		// Strings are handled before IEnumerable so that they are not printed as lists of
		// characters.
		if (v is string || v is UnityEngine.Object) return v.ToString();
		// Collections print their items recursively, so a list of 1 and 2 shows as [1, 2].
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
		return v.ToString();
	}
}
