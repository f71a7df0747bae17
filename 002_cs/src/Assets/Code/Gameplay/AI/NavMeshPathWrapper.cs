/*
 * Runs Unity NavMesh path queries in a coordinate space scaled up by NAV_MAP_SCALE and snapped to
 * whole numbers, then converts the resulting corners back to world units rounded up to one decimal
 * place. CalculatePath does the scaling, retries from a sampled nearby point on failure and fills
 * a cached corner array through OnPathChanged and RoundPathPoints. InitPath instead installs a
 * precomputed path and status, which the corners and status getters then prefer over the NavMesh
 * result. The static counters gather timing figures: PerTimer holds only the last query's
 * duration, SpawnTimer accumulates and FindTime counts queries.
 */
using UnityEngine;

namespace Assets.Code.Gameplay.AI
{
    public class NavMeshPathWrapper
    {
        NavMeshPath m_navPath;
        Vector3[] m_path;
        NavMeshPathStatus m_status;
        /// <summary>
        /// Corners of m_navPath converted to world units; only refreshed after a successful
        /// CalculatePath.
        /// </summary>
        Vector3[] m_cache_navPathCorners;

        public static double PerTimer = 0;
        public static double SpawnTimer = 0;
        public static int FindTime = 0;
        const float NAV_MAP_SCALE = 100f;

        public NavMeshPathWrapper()
        {
            m_navPath = new NavMeshPath();
        }

        /// <summary>
        /// After this, m_path takes priority in corners and status until ClearCorners nulls it.
        /// </summary>
        public void InitPath(Vector3[] path, NavMeshPathStatus status)
        {
            m_cache_navPathCorners = null;
            m_navPath = null;
            m_path = path;
            m_status = status;
        }
        public void ClearCorners()
        {
            if (m_navPath != null)
                m_navPath.ClearCorners();
            if (m_path != null)
                m_path = null;
        }

        public NavMeshPath NavPath
        {        
            get
            {
                return m_navPath;
            }
        }

        /// <summary>
        /// Must run only after a successful query so the cache matches the current NavMesh path.
        /// </summary>
        private void OnPathChanged()
        {

            m_cache_navPathCorners = m_navPath.corners;
            RoundPathPoints();
        }

        public bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask)
        {
            FindTime++;
            double startTime = PathFinderPerformanceTest.GetTime();
            Vector3 new_sourcePos = ScaleUp(sourcePosition);
            Vector3 new_targetPos = ScaleUp(targetPosition);
            bool result = NavMesh.CalculatePath(new_sourcePos, new_targetPos, passableMask, m_navPath);
            // The retry searches within 2 world units of the source (scaled to 200) using
            // SoldiersManager's mask rather than passableMask, so a start point slightly off the
            // mesh can still be routed.
            if (result == false)
            {
                NavMeshHit hit;
                bool resulthit = NavMesh.SamplePosition(new_sourcePos, out hit,ScaleUp(2), SoldiersManager.NavmeshPassableMask);                
                if (resulthit == true)
                {
                    result = NavMesh.CalculatePath(hit.position, new_targetPos, passableMask, m_navPath);
                }
            }

            if(result)
                OnPathChanged();
            double endTime = PathFinderPerformanceTest.GetTime();
            // Overwritten, not accumulated, so it reflects only the most recent call.
            PerTimer = (endTime - startTime); 
            return result;
        }

        public static bool FindOneAvailablePos(ref Vector3 sourcePosition,float range)
        {
            double startTime = PathFinderPerformanceTest.GetTime();
            // Height is discarded; only x and z are used in every query.
            sourcePosition.y = 0;
            NavMeshHit hit;
            bool result = NavMesh.SamplePosition(ScaleUp(sourcePosition), out hit, ScaleUp(range), SoldiersManager.NavmeshPassableMask);
            if (result)
            {
                sourcePosition = ScaleDown(hit.position);
                double foundTime = PathFinderPerformanceTest.GetTime();
                SpawnTimer += (foundTime - startTime);
                return true;
            }
            double missTime = PathFinderPerformanceTest.GetTime();
            SpawnTimer += (missTime - startTime);
            return false;
        }
        /// <summary>
        /// Each axis is multiplied by 100 and rounded up, e.g. x = 1.234 gives 123.4 and then 124;
        /// y is forced to 0.
        /// </summary>
        private static Vector3 ScaleUp(Vector3 pos)
        {
            return new Vector3(Mathf.CeilToInt(pos.x * NAV_MAP_SCALE), 0, Mathf.CeilToInt(pos.z * NAV_MAP_SCALE));
        }
        /// <summary>
        /// Reverses ScaleUp with ceiling rounding to a tenth: 124 becomes 1.24, then ceil(12.4) =
        /// 13, so 1.3.
        /// </summary>
        private static Vector3 ScaleDown(Vector3 pos)
        {
            float new_x = Mathf.CeilToInt(pos.x) / NAV_MAP_SCALE;
            float new_z = Mathf.CeilToInt(pos.z) / NAV_MAP_SCALE;

            new_x = Mathf.CeilToInt(new_x * 10) / 10.0f;
            new_z = Mathf.CeilToInt(new_z * 10) / 10.0f;
            return new Vector3(new_x, 0, new_z);
        }
        private static float ScaleUp(float res)
        {
            return (res * NAV_MAP_SCALE);
        }
        private void RoundPathPoints()
        {
            for (int i = 0; i < m_cache_navPathCorners.Length; i++)
            {
                m_cache_navPathCorners[i] = ScaleDown(m_cache_navPathCorners[i]);
            }

        }

        /// <summary>
        /// A path set through InitPath wins over the calculated one; otherwise this is null until a
        /// query succeeds.
        /// </summary>
        public Vector3[] corners
        {
            get
            {
                if (m_path != null)
                    return m_path;
                return m_cache_navPathCorners;
            }
        }

        public NavMeshPathStatus status
        {
            get
            {
                if (m_path != null)
                    return m_status;
                return m_navPath.status;
            }
        }
    }
}
