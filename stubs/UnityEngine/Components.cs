// Stand-in for the game engine (Unity 4 API): physics, rendering and audio components, kept as
// plain state. Not the engine itself: only the members the game, the host and the other
// stand-ins call. Triggers are worked out each frame by Engine.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        /// <summary>The world box around the collider: centre and half extents, rotation and scale applied.</summary>
        internal virtual void WorldBox(out Vector3 centre, out Vector3 extents)
        {
            centre = transform.position;
            extents = Vector3.zero;
        }

        internal void Box(Vector3 localCentre, Vector3 halfSize, out Vector3 centre, out Vector3 extents)
        {
            Vector3 scale = transform.lossyScale;
            Quaternion rotation = transform.rotation;
            centre = transform.position + rotation * Vector3.Scale(localCentre, scale);
            halfSize = Vector3.Scale(halfSize, scale);
            Vector3 ax = rotation * new Vector3(halfSize.x, 0, 0);
            Vector3 ay = rotation * new Vector3(0, halfSize.y, 0);
            Vector3 az = rotation * new Vector3(0, 0, halfSize.z);
            extents = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void WorldBox(out Vector3 centre, out Vector3 extents)
        {
            Box(center, size * 0.5f, out centre, out extents);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override void WorldBox(out Vector3 centre, out Vector3 extents)
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            Box(center, Vector3.zero, out centre, out extents);
            extents = new Vector3(r, r, r);
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity = Vector3.zero;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float panLevel = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop only flip isPlaying, and no sound plays. In Unity, isPlaying turns false
        /// once a non-looping clip ends, but here it stays true until Stop.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        /// <summary>Prints the clip and the volume it plays at.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            // Unlike Unity, which plays the clip once at the source's volume, this stub plays
            // nothing and only logs.
            Debug.Log("PlayOneShot " + (clip == null ? "none" : clip.name) + " volume " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
