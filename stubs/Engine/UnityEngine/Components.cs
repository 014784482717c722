// Stand-in for the Unity engine: the built-in parts (camera, audio, renderers, colliders) and assets; they only hold values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public float orthographicSize { get; set; } = 1f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The live active camera tagged MainCamera, else the first live active one, else a new placeholder "Main Camera".</summary>
        public static Camera main
        {
            get
            {
                Camera[] all = allCameras;
                foreach (Camera c in all) if (c.gameObject.tag == "MainCamera") return c;
                // Unlike Unity, where Camera.main is null when no enabled camera is tagged
                // MainCamera, this falls back to the first live camera and then makes a new one.
                if (all.Length > 0) return all[0];
                GameObject go = new GameObject("Main Camera");
                go.tag = "MainCamera";
                return go.AddComponent<Camera>();
            }
        }

        /// <summary>The enabled cameras on live active objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject go in EngineHost.LiveObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (Component c in go.ComponentSnapshot())
                        if (c is Camera cam && cam.enabled && !cam.destroyed) list.Add(cam);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Both give the point back unprojected, where Unity maps it through the camera's view and
        /// projection; the ray always runs along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0f, 0f, 1f)); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public bool loop { get; set; }
        public float maxDistance { get; set; } = 500f;
        public float minDistance { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public void Play() { }
    }

    public class Animator : Behaviour
    {
        public void SetInteger(string name, int value) { }
    }

    public class Animation : Behaviour { }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
    }

    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class Shader : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class TextAsset : Object
    {
        readonly string mText;
        internal TextAsset(string text) { mText = text; }
        public string text { get { return mText; } }
        public override string ToString() { return mText; }
    }
}
