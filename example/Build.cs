// The example host's scene-building helpers: what a Unity scene file would hold, made in code.
using System;
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class Build
    {
        /// <summary>A new object under a parent (or at the root), placed in the parent's space.</summary>
        public static GameObject Obj(string name, Transform parent = null, Vector3 local = default(Vector3), string tag = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            go.transform.localPosition = local;
            if (tag != null)
            {
                go.tag = tag;
            }
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        /// <summary>A sphere collider of that radius; a trigger when asked.</summary>
        public static SphereCollider Sphere(GameObject go, float radius, bool trigger = false)
        {
            SphereCollider c = go.AddComponent<SphereCollider>();
            c.radius = radius;
            c.isTrigger = trigger;
            return c;
        }

        /// <summary>
        /// A button: an object with a collider and a tk2dButton that sends the message to the
        /// target when pressed (the host refuses a press whose buttons are all hidden or disabled).
        /// </summary>
        public static GameObject Button(string name, Transform parent, GameObject target, string message, bool active = true)
        {
            GameObject go = Obj(name, parent);
            Sphere(go, 0.5f);
            go.AddComponent<MeshRenderer>();
            tk2dButton button = go.AddComponent<tk2dButton>();
            button.targetObject = target;
            button.messageName = message;
            go.SetActive(active);
            return go;
        }

        /// <summary>An AnimateTweenUsingPositionArray with its two positions: in place and off screen.</summary>
        public static AnimateTweenUsingPositionArray Tween(GameObject go)
        {
            AnimateTweenUsingPositionArray tween = go.AddComponent<AnimateTweenUsingPositionArray>();
            tween.positionTarget = new[] { go.transform.localPosition, go.transform.localPosition + new Vector3(0f, 2000f, 0f) };
            return tween;
        }

        /// <summary>
        /// The blank art: every still-empty Unity-typed field (public or [SerializeField]) gets a
        /// child named after the field, with a collider, a renderer and that component; a bare
        /// GameObject starts inactive. Fields of the game's own scripts are wired by the builders,
        /// and the fields that the code tests for null in this scene are named to stay empty.
        /// </summary>
        public static void Fill(Component owner, params string[] keepEmpty)
        {
            for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || Array.IndexOf(keepEmpty, f.Name) >= 0)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (f.GetValue(owner) as UnityEngine.Object != null || !typeof(UnityEngine.Object).IsAssignableFrom(ft))
                    {
                        continue;
                    }
                    bool own = ft.Assembly == typeof(Constants).Assembly;
                    if ((own && ft != typeof(AnimateTweenUsingPositionArray)) || ft.IsAbstract)
                    {
                        continue;
                    }
                    if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
                    {
                        continue;
                    }
                    f.SetValue(owner, Placeholder(f.Name, owner.transform, ft));
                }
            }
        }

        static object Placeholder(string name, Transform parent, Type type)
        {
            GameObject go = Obj(name, parent);
            if (!typeof(Collider).IsAssignableFrom(type))
            {
                Sphere(go, 0.5f);
            }
            if (!typeof(Renderer).IsAssignableFrom(type))
            {
                go.AddComponent<MeshRenderer>();
            }
            if (type == typeof(GameObject))
            {
                go.SetActive(false);
                return go;
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            if (type == typeof(AnimateTweenUsingPositionArray))
            {
                return Tween(go);
            }
            if (type == typeof(tk2dCamera))
            {
                go.AddComponent<Camera>();
            }
            return go.AddComponent(type);
        }

        /// <summary>Fills, then makes the hierarchy a prefab asset.</summary>
        public static T Prefab<T>(T root) where T : Component
        {
            foreach (Component c in root.GetComponents<MonoBehaviour>())
            {
                Fill(c);
            }
            Engine.MakePrefab(root.gameObject);
            return root;
        }
    }
}
