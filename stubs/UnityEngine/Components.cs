// Stand-in for Unity's built-in components: Camera, Canvas, CanvasGroup, Animator (keeps its parameters), AudioSource, renderers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            float h = orthographicSize * 2f;
            // Assumes an orthographic camera without rotation, unlike Unity, which also applies
            // rotation and perspective.
            return new Vector3(Screen.width * (0.5f + d.x / (h * aspect)), Screen.height * (0.5f + d.y / h), d.z);
        }

        public static Camera main
        {
            get
            {
                var found = Engine.behaviours.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.isActiveAndEnabled);
                // Falls back to any active camera, or makes one, where Unity returns null when no
                // enabled camera is tagged MainCamera.
                return found ?? new GameObject("Main Camera") { lenient = true }.AddComponent<Camera>();
            }
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void Play(string stateName) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX, flipY;
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public void AddForceAtPosition(Vector2 force, Vector2 position) { }
    }
}
