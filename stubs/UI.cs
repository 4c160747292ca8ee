// Stand-in for Unity's rendering, UI, sound, animation and scene parts: plain holders of what the
// game sets and reads (nothing is drawn or played), and SceneManager over the host's scenes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class RectTransform
    {
        public Vector2 sizeDelta;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    // Keeps the parameters it is given; its one state grows by 1 a second.
    public class Animator : Behaviour
    {
        readonly float created = Time.time;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { normalizedTime = Time.time - created };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public RectTransform rectTransform { get; } = new RectTransform();
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, string> scenes = new Dictionary<string, string>();
        static string pending;

        // The stand-in's own call, for the host: each NAME.prefab file of the folder, in the prefab
        // format, is the scene NAME.
        public static void RegisterScenes(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.prefab")) scenes[Path.GetFileNameWithoutExtension(file)] = file;
        }

        // At the end of the frame every scene object is destroyed and the scene is built.
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new KeyNotFoundException("no scene " + name);
            pending = name;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string file = scenes[pending];
            pending = null;
            foreach (GameObject go in Engine.roots.ToList()) Object.Destroy(go);
            Engine.FlushDestroys();
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            Prefab.Build(doc.RootElement.Clone(), null, file);
        }
    }
}
