// Stand-in for the game engine's built-in components and services (camera, colliders, audio,
// animation, resources, time, random, logging, application): the members the scripts and the host call.
// Audio, animation and rendering have no device here: they only say what they would do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("Sound: " + name);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Plays nothing: there is no renderer.
        /// </summary>
        public void Play(string stateName)
        {
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// For the host: makes an asset loadable under a path.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return assets.GetValueOrDefault(path);
        }
    }

    public static class Time
    {
        /// <summary>
        /// One frame of the host's loop lasts 1/64 s, a power of two, so that times add up exactly.
        /// </summary>
        public const float frameLength = 1f / 64f;

        public static float timeScale = 1f;

        public static float deltaTime => frameLength * timeScale;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = ".";

        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
