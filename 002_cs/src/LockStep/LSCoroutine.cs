using System.Collections;
using System.Collections.Generic;

namespace LockStep
{
    /// <summary>
    /// Coroutines run on logic time, so every lockstep peer steps them alike: RunCoroutine runs the
    /// routine to its first yield, and each LogicUpdate(dt) resumes the routines whose wait is over.
    /// A routine may yield null (next logic step), WaitForSeconds(s) (s seconds of logic time) or
    /// another IEnumerator (run to its end first).
    /// </summary>
    public class LSCoroutine
    {
        public class LSWaitForSeconds
        {
            public float time;

            public LSWaitForSeconds(float seconds)
            {
                time = seconds;
            }
        }

        private class Routine
        {
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float wait;
        }

        private List<Routine> m_routines = new List<Routine>();

        public LSWaitForSeconds WaitForSeconds(float seconds)
        {
            return new LSWaitForSeconds(seconds);
        }

        public void RunCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return;
            }
            Routine r = new Routine();
            r.stack.Push(routine);
            if (Step(r))
            {
                m_routines.Add(r);
            }
        }

        public void LogicUpdate(float dt)
        {
            // Routines started during this step begin with the next one.
            int count = m_routines.Count;
            for (int i = 0; i < count; i++)
            {
                Routine r = m_routines[i];
                if (r.wait > 0f)
                {
                    r.wait -= dt;
                    if (r.wait > 0f)
                    {
                        continue;
                    }
                }
                if (!Step(r))
                {
                    m_routines[i] = null;
                }
            }
            m_routines.RemoveAll(r => r == null);
        }

        // Resumes the routine to its next wait; false when it has ended.
        private bool Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    r.stack.Push(nested);
                    continue;
                }
                LSWaitForSeconds wait = current as LSWaitForSeconds;
                r.wait = wait != null ? wait.time : 0f;
                return true;
            }
            return false;
        }
    }
}
