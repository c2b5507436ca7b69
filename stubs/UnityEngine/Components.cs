// Stand-in for the Unity engine's built-in components: plain holders of what the scripts set and
// read, with no renderer, audio or physics engine behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (var o in Engine.objects)
                    if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>Perspective view along +z: z is the distance from the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            float height = 2f * viewport.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float width = height * Screen.width / Screen.height;
            return transform.position + new Vector3((viewport.x - 0.5f) * width, (viewport.y - 0.5f) * height, viewport.z);
        }
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var o) ? o : new Vector2();
    }

    public class Renderer : Component { public Material material = new Material(); }
    public class GUIText : Behaviour { public string text = ""; }
    public class GUITexture : Behaviour { }
    public class TextMesh : Component { public string text = ""; }
    public class AudioClip : Object { }
    public class GUISkin : Object { }
    public class CharacterController : Component { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => isPlaying = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collider : Component { public float radius = 0.5f; }
}
