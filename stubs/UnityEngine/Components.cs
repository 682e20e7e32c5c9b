// Stand-in for the Unity engine (Animator, Animation, AudioSource, AudioClip, Rigidbody, Collider,
// Camera, LayerMask, Texture2D), written for this project. Nothing is drawn or played; the
// Animator keeps the state it was told to play, so the host can read it back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;

        public float speed { get; set; } = 1f;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always true here, whatever the name, where Unity returns false when the clip can't be
        /// played.
        /// </summary>
        public bool Play(string animation) => true;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept in this stub, where Unity sizes the clip from the samples,
        /// channels and frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };

        public bool LoadAudioData() => true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        /// <summary>
        /// Plays nothing in this stub, nor does PlayOneShot, where Unity plays the clip.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public struct LayerMask { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public int width { get; }
        public int height { get; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }

    public class Slider : MonoBehaviour
    {
        public float value, maxValue = 1f;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
