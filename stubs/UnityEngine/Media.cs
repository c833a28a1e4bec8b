// Stand-in for Unity's camera (perspective projection for world, viewport and screen points), audio
// (playing state only: there is no sound device), particles, renderers, textures and GUI.DrawTexture.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        float Tan { get { return MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (p.z * Tan * Aspect) + 1) / 2, (p.y / (p.z * Tan) + 1) / 2, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var p = new Vector3((2 * position.x - 1) * position.z * Tan * Aspect, (2 * position.y - 1) * position.z * Tan, position.z);
            return transform.position + transform.rotation * p;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        /// <summary>
        /// Nothing reads this flag: a source starts only on Play or PlayOneShot here, while Unity
        /// plays the clip when a source with playOnAwake set wakes.
        /// </summary>
        public bool playOnAwake = true;
        public float spatialBlend;
        bool playing, paused;
        double endsAt;

        /// <summary>A loop plays until stopped; anything else for its clip's length.</summary>
        public bool isPlaying { get { return playing && !paused && (loop || Time.now < endsAt); } }

        public void Play() { Start(clip); }
        public void PlayOneShot(AudioClip oneShot) { Start(oneShot); }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void Stop() { playing = paused = false; }

        void Start(AudioClip played)
        {
            playing = true;
            paused = false;
            endsAt = Time.now + (played == null ? 0 : played.length);
        }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public Color color;
            public float size;
        }

        /// <summary>The particles last set.</summary>
        public Particle[] particles = new Particle[0];

        public void SetParticles(Particle[] set, int size) { particles = set.Take(size).ToArray(); }
    }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public static class GUI
    {
        /// <summary>Where the last texture was drawn.</summary>
        public static Rect drawnAt;

        /// <summary>
        /// The image is ignored and nothing is drawn, unlike Unity; only the rectangle is kept.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { drawnAt = position; }
    }
}
