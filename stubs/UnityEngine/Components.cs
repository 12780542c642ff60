// Stand-ins for Unity's art, animation, particle, audio and leaderboard parts. Art is blank: a
// sprite, material or clip is only a name. AudioSource stands in for the audio device and logs
// what it plays; Social stands in for the leaderboard service and keeps the scores in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material own;
        public Material[] materials;

        public Material material
        {
            get { return own ?? (own = new Material { name = "Default" }); }
            set { own = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public float startSpeed = 1;
        public bool playing = true;

        public struct MainModule
        {
            internal ParticleSystem system;

            public float startSize { get { return system.startSize; } set { system.startSize = value; } }
            public float startSpeed { get { return system.startSpeed; } set { system.startSpeed = value; } }
        }

        public MainModule main { get { return new MainModule { system = this }; } }

        public void Stop()
        {
            playing = false;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        internal (float time, string function)[] events = new (float, string)[0];
    }

    /// <summary>Sends each event of its controller once, when its time has passed since the controller was set.</summary>
    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        float setAt;
        int sent;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                if (value == controller) return;
                controller = value;
                setAt = Engine.time;
                sent = 0;
            }
        }

        internal void SendEvents(float now)
        {
            while (controller != null && sent < controller.events.Length && now + 1e-4f >= setAt + controller.events[sent].time)
            {
                Engine.SendMessage(gameObject, controller.events[sent++].function);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public void Play()
        {
            Debug.Log("audio: " + (clip == null ? "nothing" : clip.name));
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Drops min and max, where Unity's RangeAttribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Social
    {
        public static readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reportedScores.Add(new KeyValuePair<string, long>(board, score));
            Debug.Log("leaderboard " + board + ": reported " + score);
            // The callback always gets true at once, where Unity reports whether the active social
            // platform accepted the score.
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> entry in reportedScores) Debug.Log("leaderboard " + entry.Key + ": " + entry.Value);
        }
    }
}
