// Stand-in for the engine's Animator: triggers are recorded, and the functions that a trigger's
// animation calls (what its clip's events held, told by the host) are sent on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<string, string[]> _events = new Dictionary<string, string[]>();
        [System.NonSerialized] private List<string> _pending = new List<string>();
        [System.NonSerialized] private int _frame;

        /// <summary>
        /// Every trigger set so far, in order.
        /// </summary>
        [System.NonSerialized] public List<string> triggers = new List<string>();

        public Animator()
        {
            Host.animators.Add(this);
        }

        /// <summary>
        /// The host tells which functions the animation of a trigger calls.
        /// </summary>
        public void SetEvents(string trigger, params string[] functions)
        {
            _events[trigger] = functions;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            _pending.Add(name);
            _frame = Time.frameCount;
        }

        internal void Step()
        {
            if (_pending.Count == 0 || _frame >= Time.frameCount || !enabled || !gameObject || !gameObject.activeInHierarchy)
            {
                return;
            }
            string[] fired = _pending.ToArray();
            _pending.Clear();
            foreach (string trigger in fired)
            {
                if (_events.TryGetValue(trigger, out string[] functions))
                {
                    foreach (string f in functions)
                    {
                        gameObject.SendMessage(f);
                    }
                }
            }
        }
    }
}
