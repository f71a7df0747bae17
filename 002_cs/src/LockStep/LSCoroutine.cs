using System.Collections.Generic;

namespace LockStep
{
    /// <summary>
    /// Coroutines run on logic time, so every lockstep peer steps them alike. A routine yields the
    /// logic time at which it resumes: WaitForSeconds(s) gives now + s, and 0 resumes on the next
    /// LogicUpdate. RunCoroutine runs the routine to its first yield at once.
    /// </summary>
    public class LSCoroutine
    {
        private class Routine
        {
            public IEnumerator<float> routine;
            public float resumeTime;
        }

        private List<Routine> m_routines = new List<Routine>();
        private float m_time;

        public float WaitForSeconds(float seconds)
        {
            return m_time + seconds;
        }

        public void RunCoroutine(IEnumerator<float> routine)
        {
            if (routine == null)
            {
                return;
            }
            Routine r = new Routine();
            r.routine = routine;
            if (Step(r))
            {
                m_routines.Add(r);
            }
        }

        public void LogicUpdate(float dt)
        {
            m_time += dt;
            // Routines started during this step begin with the next one.
            int count = m_routines.Count;
            for (int i = 0; i < count; i++)
            {
                Routine r = m_routines[i];
                if (r.resumeTime <= m_time && !Step(r))
                {
                    m_routines[i] = null;
                }
            }
            m_routines.RemoveAll(r => r == null);
        }

        // Resumes the routine to its next yield; false when it has ended.
        private bool Step(Routine r)
        {
            if (!r.routine.MoveNext())
            {
                return false;
            }
            r.resumeTime = r.routine.Current;
            return true;
        }
    }
}
