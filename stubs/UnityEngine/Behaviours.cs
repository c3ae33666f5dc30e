// Stand-in for the game engine's API (not the engine): Behaviour, MonoBehaviour, coroutines, script attributes.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        // Nothing in the game disables a script.
        public bool enabled => true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield; the frame loop goes on with it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            EngineHost.routines.Add(c);
            EngineHost.Step(c);
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int frame;
        internal bool done;

        internal Coroutine() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class HideInInspector : Attribute { }

    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
