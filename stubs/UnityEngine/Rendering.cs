// Stand-in for the Unity engine: sprites, animators and UI text, which keep what they are given so
// that a host can show it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder that only has a name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    /// <summary>
    /// Keeps its parameters; a trigger counts how often it was set, as no state machine consumes it.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public IReadOnlyDictionary<string, object> Parameters => parameters;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = parameters.TryGetValue(name, out object count) ? (int)count + 1 : 1;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Rich text: a host shows only the spans that are not fully transparent.
    /// </summary>
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
