// Stand-in for UnityEngine.Events (UnityEvent, UnityAction): only what the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>A parameterless callback, as Unity's UnityAction.</summary>
    public delegate void UnityAction();

    /// <summary>
    /// A list of runtime listeners called in the order they were added.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call == null) throw new ArgumentNullException(nameof(call));
            listeners.Add(call);
        }

        /// <summary>Removes every registration of this callback.</summary>
        public void RemoveListener(UnityAction call)
        {
            if (call == null) return;
            listeners.RemoveAll(l => l == call);
        }

        /// <summary>
        /// Calls each listener registered when Invoke starts; listeners added or removed during
        /// the call take effect from the next Invoke.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}
