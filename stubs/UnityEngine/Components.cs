// Stand-in for UnityEngine's built-in components (Unity 4 API): colliders, rigidbody, renderers,
// sound, particles, animation, text, camera and a plain NavMeshAgent. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField]
        bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>The nearest Rigidbody up the hierarchy.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual float LocalRadius
        {
            get { return 0.5f; }
        }

        /// <summary>The plain physics sees every collider as a sphere at its object's position.</summary>
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return LocalRadius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float LocalRadius
        {
            get { return radius; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override float LocalRadius
        {
            get { return Mathf.Max(size.x, size.y, size.z) / 2f; }
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Renderer : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            // This property can only be set here, while Unity's Renderer.enabled can also be read.
            set { m_Enabled = value; }
        }

        /// <summary>Enabled and active in the hierarchy.</summary>
        public bool isVisible
        {
            // In Unity this means the renderer is seen by some camera, but here no camera is
            // consulted.
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;

        /// <summary>
        /// This plays with no clip and never ends on its own, so isPlaying stays true until Stop or
        /// deactivation. In Unity, a clip that finishes stops playing.
        /// </summary>
        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public bool isPlaying
        {
            get { return m_Playing && gameObject.activeInHierarchy; }
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop have empty bodies, so no particles ever exist, unlike Unity's
        /// ParticleSystem.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    /// <summary>Legacy particle emitter.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    /// <summary>
    /// Legacy particle animator. With autodestruct set, its object is destroyed once no particles
    /// are left: here, as soon as its emitter (if any) stops emitting.
    /// </summary>
    public class ParticleAnimator : Component
    {
        bool m_Autodestruct;

        public bool autodestruct
        {
            set
            {
                m_Autodestruct = value;
                Engine.Frame -= DestroyWhenSpent;
                if (value)
                {
                    Engine.Frame += DestroyWhenSpent;
                }
            }
        }

        void DestroyWhenSpent()
        {
            ParticleEmitter emitter = this == null ? null : GetComponent<ParticleEmitter>();
            if (this == null || !m_Autodestruct)
            {
                Engine.Frame -= DestroyWhenSpent;
            }
            else if (gameObject.activeInHierarchy && (emitter == null || !emitter.emit))
            {
                Engine.Frame -= DestroyWhenSpent;
                Destroy(gameObject);
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }

        /// <summary>
        /// Any name is stored here, while Unity only sets parameters defined in the controller and
        /// warns about others.
        /// </summary>
        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }
    }

    public class AnimationClip : Object
    {
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        /// <summary>Linear between keys, held flat outside them, 0 with no keys.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float span = b.time - a.time;
                    // Unity interpolates with each key's tangents instead. For a curve made by
                    // Linear, the result between its two keys is the same.
                    return span <= 0f ? b.value : Mathf.Lerp(a.value, b.value, (time - a.time) / span);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>A ray through a screen point, with a fixed 60 degree vertical view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float x = (2f * position.x / Screen.width - 1f) * tan * aspect;
            float y = (2f * position.y / Screen.height - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    /// <summary>
    /// Plain navigation: while enabled, moves its object straight toward the destination at speed
    /// (scaled time) and stops at stoppingDistance.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 m_Destination;
        bool m_HasDestination;

        public Vector3 destination
        {
            set
            {
                m_Destination = value;
                m_HasDestination = true;
            }
        }

        internal static void MoveAll()
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled && agent.m_HasDestination)
                {
                    Vector3 to = agent.m_Destination - go.transform.position;
                    float room = to.magnitude - agent.stoppingDistance;
                    if (room > 0f)
                    {
                        // Only the position changes, and it moves at full speed from the start. A
                        // Unity agent follows a path around obstacles, accelerates and turns to
                        // face its way.
                        go.transform.position += to.normalized * Mathf.Min(room, agent.speed * Time.deltaTime);
                    }
                }
            }
        }
    }
}
