// Stand-in for Unity's engine: the built-in components the game finds (Camera, Canvas, Animator, Animation, ParticleSystem, MeshRenderer, AudioSource).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Behaviour : Component
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>The camera tagged main: the first camera of an active object named "Main Camera".</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.name == "Main Camera"); }
        }

        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

        /// <summary>A plain orthographic mapping: the screen's height spans 2 world units, centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = Screen.height / 2f;
            return transform.position + new Vector3((position.x - Screen.width / 2f) / unit, (position.y - Screen.height / 2f) / unit, position.z);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class MeshRenderer : Component
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        internal string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }

        public float speed { get; set; } = 1;
    }

    /// <summary>Enumerates the states of the clips it has played.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();
        internal AnimationState playing;

        public bool Play()
        {
            playing = playing ?? states.FirstOrDefault();
            return playing != null;
        }

        public bool Play(string animation)
        {
            playing = states.Find(s => s.name == animation);
            if (playing == null)
            {
                states.Add(playing = new AnimationState { name = animation });
            }
            return true;
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public class ParticleSystem : Component
    {
        internal bool playing = true;

        public void Play() { playing = true; }

        public void Pause() { playing = false; }
    }

    /// <summary>Plays nothing audible: each play is logged.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public void Play()
        {
            Debug.Log("[Audio] play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            Debug.Log("[Audio] stop " + (clip == null ? "nothing" : clip.name));
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log("[Audio] play " + clip.name + " at " + volumeScale);
        }
    }
}
