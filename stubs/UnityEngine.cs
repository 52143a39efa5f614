// Stand-in for the Unity engine, which is not on these machines: only the members that the scripts and the
// example call. Objects, components and saved values work; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the method of that name, public or private, on each component that has it, as the engine
		// does for Awake, Start, Update and a button's click; components without it are passed over.
		public void SendMessage(string methodName, object value = null)
		{
			foreach(Component component in components)
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method != null)
				{
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
				}
			}
		}
	}

	public class Transform
	{
		public GameObject gameObject;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}
	}

	// Saved values, kept across runs as key=value lines in PlayerPrefs.txt in the working directory.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if(values == null)
				{
					values = new Dictionary<string, int>();
					if(File.Exists(FileName))
					{
						foreach(string line in File.ReadAllLines(FileName).Where(line => line.Contains('=')))
						{
							string[] pair = line.Split('=', 2);
							values[pair[0].Trim()] = int.Parse(pair[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(FileName);
		}
	}

	public class AsyncOperation
	{
		public float progress;
	}

	public static class Application
	{
		public static int loadedLevel;

		// There are no level scenes here: the level is recorded as loaded and the operation is done.
		public static AsyncOperation LoadLevelAsync(int index)
		{
			loadedLevel = index;
			return new AsyncOperation { progress = 1 };
		}
	}

	// A sound device: nothing is heard.
	public class AudioSource : Component
	{
		public void Play()
		{
		}
	}
}

// shop.cs names this namespace in a using and uses nothing of it.
namespace UnityEngine.SocialPlatforms
{
}
