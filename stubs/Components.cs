// Stand-in of Unity's built-in components (UnityEngine: Rigidbody2D, Collider2D, BoxCollider2D,
// Collision2D, Animator, AudioSource, CanvasGroup, CanvasRenderer; UnityEngine.Audio: AudioMixer,
// AudioMixerGroup; UnityEngine.Tilemaps: TilemapCollider2D). Unity cannot be had here: the physics
// is the plain one in Host.cs, and a sound or an animation prints one line.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>An axis-aligned box around its object's position.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public sealed class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void Play(string stateName) => Host.Log("[animator] " + name + " " + stateName);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; }

        private void OnEnable()
        {
            if (playOnAwake) Play();
        }

        public void Play() => Say("play");
        public void Pause() => Say("pause");

        private void Say(string what) => Host.Log("[sound] " + what + " " + (clip is null ? "(no clip)" : clip.name) + " on " + name);
    }

    public sealed class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class CanvasRenderer : Component
    {
        internal Mesh mesh;
        public void SetMesh(Mesh mesh) => this.mesh = mesh;
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixerGroup : Object { }

    public sealed class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            Host.Log("[mixer] " + name + " = " + value);
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Tilemaps
{
    public sealed class TilemapCollider2D : Behaviour { }
}
