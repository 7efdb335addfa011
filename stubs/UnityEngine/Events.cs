// Stand-in for UnityEngine.Events: events whose listeners are persistent calls (target, method name,
// optional argument), as a scene stores them, so that Instantiate points them at the copy.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        class Call { public Object target; public string method; public Object argument; }

        List<Call> calls = new List<Call>();

        /// <summary>Wires a listener as the scene would: target's method, called with argument or with the event's arguments.</summary>
        public void AddPersistentListener(Object target, string methodName, Object argument = null)
        {
            calls.Add(new Call { target = target, method = methodName, argument = argument });
        }

        protected void InvokeCalls(params object[] args)
        {
            foreach (Call c in calls.ToArray())
            {
                object[] given = c.argument != null ? new object[] { c.argument } : args;
                if (c.target != null) Engine.FindMethod(c.target.GetType(), c.method, given.Length).Invoke(c.target, given);
            }
        }

        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = new List<Call>();
            foreach (Call c in calls)
                copy.calls.Add(new Call { target = (Object)Object.CopyValue(c.target, map), method = c.method, argument = (Object)Object.CopyValue(c.argument, map) });
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void Invoke() { InvokeCalls(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) { InvokeCalls(arg0); }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void Invoke(T0 arg0, T1 arg1) { InvokeCalls(arg0, arg1); }
    }
}
