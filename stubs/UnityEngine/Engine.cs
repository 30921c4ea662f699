// Stand-in for Unity's engine services (UnityEngine): Time, Debug, Application, Resources and
// PlayerPrefs, and the components and assets that only hold their values here (nothing is drawn
// or played): Animation, AudioSource, Light, Material, RenderSettings, renderers, GUITexture,
// Sprite, and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>1/60 of a second, times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application
	{
		/// <summary>Loads the scene of that name at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			int i = Host.SceneIndex(name);
			if (i < 0) Console.Error.WriteLine("Scene '" + name + "' is not in the build settings");
			else Host.pendingScene = i;
		}

		/// <summary>
		/// Prints the URL in this stub instead of opening it in a browser, as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Resources
	{
		/// <summary>The prefab of that name.</summary>
		public static Object Load(string path)
		{
			// Finds only prefabs held by the host, by exact name, the last one if there are
			// several. Unity loads any asset under a Resources folder by path.
			return Host.objects.LastOrDefault(g => g.prefab && g.name == path);
		}
	}

	/// <summary>Ints by key, kept in a text file of key=value lines, read on first use.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> data;
		static string path = "PlayerPrefs.txt";

		/// <summary>Host side: where the file is; setting it reads it again on next use.</summary>
		public static string FilePath { get { return path; } set { path = value; data = null; } }

		static Dictionary<string, int> Data
		{
			get {
				if (data == null) {
					data = new Dictionary<string, int>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path)) {
							int eq = line.LastIndexOf('=');
							if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) data[line.Substring(0, eq)] = v;
						}
				}
				return data;
			}
		}

		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Data.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(path, Data.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		string playing;

		/// <summary>
		/// Returns true even for a clip never added, and adds a state for it. Unity's Play returns
		/// false when there is no such clip.
		/// </summary>
		public bool Play(string animation) { State(animation); playing = animation; return true; }
		public void CrossFade(string animation) { State(animation); playing = animation; }
		public bool IsPlaying(string animation) { return playing == animation; }

		void State(string n)
		{
			if (!states.Any(s => s.name == n)) states.Add(new AnimationState { name = n });
		}

		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

		internal override void Cloned() { states = states.Select(s => new AnimationState { name = s.name, speed = s.speed }).ToList(); }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true from then on in this stub; in Unity it turns false when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1);
		public float intensity = 1f;
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Color fogColor;
		public static float fogEndDistance;
		public static float fogDensity;
		public static Material skybox;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(1, 1, 1);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings { get { return Host.scenes.Count; } }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
