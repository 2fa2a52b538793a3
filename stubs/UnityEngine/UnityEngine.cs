// A plain stand-in for Unity, the host engine: the engine's types and members the game's scripts call, and the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			// Removes the object at once and casts to GameObject, so passing a component throws
			// here; Unity accepts components and destroys at the end of the frame.
			Engine.objects.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public bool activeSelf = true;

		public Transform transform;

		public List<Component> components = new List<Component>();

		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			// Only sets the flag; Unity also calls OnEnable or OnDisable and makes children
			// inactive in the hierarchy.
			this.activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return this.components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no component has is silently ignored here; Unity's default logs
			// an error when nothing receives the message.
			foreach (Component component in this.components.ToArray())
			{
				Engine.Call(component, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return this.gameObject.transform; }
		}

		public string tag
		{
			get { return this.gameObject.tag; }
		}

		public bool CompareTag(string tag)
		{
			return this.gameObject.tag == tag;
		}

		public T GetComponent<T>()
		{
			return this.gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal int stage;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 eulerAngles;

		private List<Transform> children = new List<Transform>();

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			this.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}

		public Transform GetChild(int index)
		{
			return this.children[index];
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public static class Time
	{
		public static float time;

		public static float deltaTime;

		public static float timeScale = 1f;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return Input.touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return Input.touches[index];
		}
	}

	public struct Touch
	{
		public TouchPhase phase;

		public Vector2 position;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public enum ForceMode
	{
		Force,
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			float scale = (mode == ForceMode.Force) ? Time.deltaTime : 1f;
			this.velocity += new Vector3(x, y, z) * scale;
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;

		public GameObject gameObject
		{
			get { return this.collider.gameObject; }
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying;

		public AudioClip lastOneShot;

		public void Play()
		{
			this.isPlaying = true;
		}

		public void Stop()
		{
			this.isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			this.lastOneShot = clip;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();

		public static List<(MonoBehaviour behaviour, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				// Every frame lasts a fixed 0.02 s and runs FixedUpdate once, unlike Unity, where
				// frame time and fixed steps per frame vary.
				Time.deltaTime = 0.02f * Time.timeScale;
				Time.time += Time.deltaTime;
				// Awake runs on the first frame after creation here, while Unity calls it as the
				// component is created.
				Engine.Send("Awake", 0, 1);
				Engine.Send("Start", 1, 2);
				if (Time.timeScale > 0f)
				{
					Engine.Send("FixedUpdate", 2, 2);
					foreach (Rigidbody body in Engine.objects.SelectMany(o => o.components).OfType<Rigidbody>())
					{
						// No gravity or collision acts on the body here, unlike Unity's Rigidbody.
						body.transform.position += body.velocity * Time.deltaTime;
					}
				}
				Engine.Send("Update", 2, 2);
				foreach ((MonoBehaviour behaviour, string methodName, float time) invoke in Engine.invokes.ToArray())
				{
					if (invoke.time <= Time.time)
					{
						Engine.invokes.Remove(invoke);
						if (Engine.objects.Contains(invoke.behaviour.gameObject))
						{
							Engine.Call(invoke.behaviour, invoke.methodName);
						}
					}
				}
			}
		}

		private static void Send(string methodName, int from, int to)
		{
			foreach (MonoBehaviour behaviour in Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
			{
				if (behaviour.stage == from && behaviour.enabled && behaviour.gameObject.activeSelf && Engine.objects.Contains(behaviour.gameObject))
				{
					behaviour.stage = to;
					Engine.Call(behaviour, methodName);
				}
			}
		}

		internal static void Call(object target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(target, (method.GetParameters().Length == 0) ? null : new object[] { value });
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;

		public int buildIndex;
	}

	public static class SceneManager
	{
		public static string[] buildScenes = new string[0];

		public static Action<Scene> sceneLoaded;

		private static Scene activeScene;

		public static Scene GetActiveScene()
		{
			return SceneManager.activeScene;
		}

		public static void LoadScene(string sceneName)
		{
			SceneManager.LoadScene(Array.IndexOf(SceneManager.buildScenes, sceneName));
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			// The scene is swapped at once here; Unity completes LoadScene in the next frame.
			Engine.objects.RemoveAll(o => !o.kept);
			SceneManager.activeScene = new Scene { name = SceneManager.buildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex };
			SceneManager.sceneLoaded(SceneManager.activeScene);
		}
	}
}
