// Stand-in for UnityEngine.MonoBehaviour (Unity 4 API): lifecycle state, coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Hands coroutines and Invoke calls to Engine, which runs them. A routine carries its method
    /// name only when it was started by name, so StopCoroutine(string) reaches only those routines.
    /// Starting a routine on an object that is inactive in the hierarchy logs an error and gives
    /// null, as in Unity.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnabled;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 1) ?? Messages.Find(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { Messages.Convert(value, m.GetParameters()[0].ParameterType) };
            IEnumerator routine = null;
            Engine.Guard(() => routine = (IEnumerator)Messages.Invoke(m, this, args));
            return routine == null ? null : StartNamed(routine, methodName);
        }

        Coroutine StartNamed(IEnumerator routine, string methodName)
        {
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            Engine.StartCoroutine(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, co => co.m_Name == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, co => true);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_Name;
        internal bool m_Done;
        // What the routine waits for: the frame (and, for WaitForSeconds, the scaled time) from
        // which it resumes, whether it resumes at the end of that frame, or another coroutine.
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal bool m_AtEndOfFrame;
        internal Coroutine m_WaitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Name = name;
        }
    }
}
