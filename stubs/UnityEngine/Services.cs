// Stand-in for the Unity engine: saved settings, the application, scenes, log, camera, text, sprites and sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>Kept in memory; Save writes them to a file in the working directory, which the
    /// first read loads.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, object> data;

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null)
                    return data;
                data = new Dictionary<string, object>();
                if (File.Exists(FileName))
                    foreach (string line in File.ReadAllLines(FileName))
                    {
                        string[] part = line.Split('\t');
                        data[part[0]] = part[1] == "i" ? int.Parse(part[2]) : (object)float.Parse(part[2], CultureInfo.InvariantCulture);
                    }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() => Data.Clear();

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Data)
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "f") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(FileName, lines);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("[open URL] " + url);

        /// <summary>Saves the settings and ends the host's loop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quitRequested = true;
        }

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>The camera tagged "MainCamera" is Camera.main; screen points are pixels of a fixed
    /// screen size.</summary>
    public class Camera : Component
    {
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;
        public int pixelWidth = 720, pixelHeight = 1280;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = world - transform.position;
            float nx = projectionMatrix.m00 * v.x + projectionMatrix.m03, ny = projectionMatrix.m11 * v.y + projectionMatrix.m13;
            return new Vector3((nx + 1) / 2 * pixelWidth, (ny + 1) / 2 * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float nx = screen.x / pixelWidth * 2 - 1, ny = screen.y / pixelHeight * 2 - 1;
            return transform.position + new Vector3((nx - projectionMatrix.m03) / projectionMatrix.m00, (ny - projectionMatrix.m13) / projectionMatrix.m11, screen.z);
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>Art is a blank placeholder: a sprite is only its name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Plays no sound: isPlaying holds from Play until the clip's length has passed
    /// (a looping source until Stop).</summary>
    public class AudioSource : Component
    {
        public float length = 0.3f;
        public bool loop;
        float playingUntil = -1;

        public bool isPlaying => loop ? playingUntil >= 0 : Time.unscaledTime < playingUntil;
        public void Play() => playingUntil = Time.unscaledTime + length;
        public void Stop() => playingUntil = -1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>Scenes are the builders the host adds; a load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        static readonly List<(Scene scene, Action build)> scenes = new List<(Scene, Action)>();
        static Scene active;
        static Action pending;

        public static void AddScene(int buildIndex, string name, Action build) =>
            scenes.Add((new Scene { buildIndex = buildIndex, name = name }, build));

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int buildIndex) => Request(s => s.buildIndex == buildIndex);
        public static void LoadScene(string name) => Request(s => s.name == name);

        static void Request(Predicate<Scene> which)
        {
            var entry = scenes.Find(e => which(e.scene));
            pending = () => { active = entry.scene; Engine.Build(entry.build); };
        }

        /// <summary>Loads the requested scene now; the host calls it for the first scene.</summary>
        public static void LoadPending()
        {
            Action load = pending;
            pending = null;
            load?.Invoke();
        }
    }
}
