// Stand-in for UnityEngine's engine components: they keep the values set on them (nothing is drawn
// or heard; the Animator keeps its current state and parameters).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Engine.objects.Find(g => g.activeInHierarchy && g.GetComponent<Camera>() != null)?.GetComponent<Camera>(); } }
        public Rect rect { get; set; }
        public float orthographicSize { get; set; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class Collider : Component
    {
        [SerializeField] bool mEnabled = true;
        public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() { }
    }

    public class AnimationState { public float speed = 1f; }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState> { new AnimationState() };
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string stateName) { return name == stateName; }
    }

    /// <summary>Keeps the current state: a trigger or Play moves to the state of that name, a bool
    /// parameter set true holds its state, set false goes back to the idle state.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        string state = "idle";
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { if (!bools.ContainsValue(true)) state = name; }
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value) state = name; else if (state == name) state = "idle";
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { name = state }; }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed { get; set; }
    }

    public class Renderer : Component
    {
        Material material = new Material();
        public Material sharedMaterial { get { return material; } }
        public string sortingLayerName { get; set; }
        public int sortingOrder { get; set; }
    }
}
