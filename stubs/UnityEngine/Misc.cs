// Stand-in for the Unity engine (UnityEngine, UnityEngine.EventSystems): logging, layers, assets, no-op parts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);

        // One line: the type, the message and where it was thrown.
        public static void LogException(Exception e) => LogError($"{e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n')[0].Trim()}");
    }

    public class GUILayout
    {
        public static void Label(string text)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute
    {
    }

    public sealed class ShaderVariantCollection : Object
    {
        public void WarmUp()
        {
        }
    }

    public sealed class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Texture2D : Object
    {
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            // This operation is complete before it is returned, so a completed handler added later
            // runs at once. Unity's finishes on a later frame.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }

    // Unity's built-in layers; any other name gets the next free layer from 8 up on first use.
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };

        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name that is not set up in the project's layers, but here
            // such a name is given a layer. For example, with the five built-in names stored, the
            // first new name gets 5 + 3 = 8.
            if (layerName != null && !layers.ContainsKey(layerName) && layers.Count < 29)
            {
                layers[layerName] = layers.Count + 3;
            }
            return layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                mask |= NameToLayer(n) is int layer && layer >= 0 ? 1 << layer : 0;
            }
            return mask;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; }
    }

    // There is no physics: nothing is hit.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = default;
            return false;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
    }

    // There is no screen and no physics: a ray that nothing reads.
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The pos argument is ignored here. The ray starts at the camera and points along its
        /// forward, while Unity's passes through the given screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.forward);
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmitting = 1,
    }

    // Nothing is drawn: stopping does nothing.
    public sealed class ParticleSystem : Component
    {
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezeRotation = 112,
    }

    public sealed class Rigidbody : Component
    {
        public float mass { get; set; } = 1;
        public RigidbodyConstraints constraints { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2;
        public float radius { get; set; } = 0.5f;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left,
            Right,
        }
    }
}
