// Stand-in for the Unity engine that runs the game: only the members PririRel and the game's part use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using StbImageSharp;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideAndDontSave
    }

    public class Object
    {
        public HideFlags hideFlags { get; set; }

        public static void Destroy(Object obj)
        {
            GameObject.live.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public string name { get; }

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name string, unlike Unity, which reads a name with slashes as a
            // hierarchy path.
            return live.Find(o => o.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Runs the whole routine at once and sleeps on each WaitForSeconds, unlike Unity,
            // which spreads a coroutine over frames.
            while (routine.MoveNext())
            {
                if (routine.Current is WaitForSeconds wait)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait.seconds));
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Renderer : Component
    {
        public Material[] materials { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material
    {
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                var image = ImageResult.FromMemory(data);
                width = image.Width;
                height = image.Height;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            // Only raises sceneLoaded, and at once, unlike Unity, which loads the scene on a later
            // frame and unloads the open scenes.
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }
    }
}
