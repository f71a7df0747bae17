/*
 * Wraps a cs.CSDefenceLayoutItem for the map editor, converting between Unity Vector3 values and
 * the item's cs.CSVector3 fields, and gives each wrapper an id taken from a shared static counter.
 * The level is held only in this wrapper, not in the wrapped item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MapEditor {
    public class DefenceLayoutData {

        public DefenceLayoutData(cs.EnmCorpsType corpsType, int level, Vector3 position) {
            m_uniqueId = s_UniIdCounter++;
            m_data = new cs.CSDefenceLayoutItem();
            m_data.CorpsType = corpsType;
            m_level = level;
            // The Position setter writes into the fields of the existing m_data.Position, so that
            // object must be created before Position is assigned.
            m_data.Position = new cs.CSVector3();
            Position = position;
        }

        public DefenceLayoutData(cs.CSDefenceLayoutItem data, int level) {
            m_uniqueId = s_UniIdCounter++;
            // The given item is kept as it is, so later edits through this wrapper change the
            // caller's item too.
            m_data = data;
            m_level = level;
        }

        public cs.CSDefenceLayoutItem Data {
            get { return m_data; }
        }

        public int UniqueId {
            get { return m_uniqueId; }
        }

        public cs.EnmCorpsType CorpsType {
            get { return m_data.CorpsType; }
        }

        public int Level {
            get {
                return m_level;
            }
        }

        public Vector3 Position {
            get {
                // Returns a copy, so changing the returned vector does not change the stored
                // position.
                return new Vector3(m_data.Position.x, m_data.Position.y, m_data.Position.z);
            }
            set {
                m_data.Position.x = value.x;
                m_data.Position.y = value.y;
                m_data.Position.z = value.z;
            }
        }

        //范围战役UI境地ID 0：无意义，1到32，按照在MapAreaID表中出现区域的先后
        public int BatteleAreaID {
            get {
                return m_data.BattleAreaID;
            }
            set {
                m_data.BattleAreaID = value;
            }
        }

        public List<Vector3> PointList {
            get {
                // Builds a new list of copies each call, so edits to it are lost unless the list
                // is assigned back or SetPoint is used.
                List<Vector3> points = new List<Vector3>();
                for (int i = 0; i < m_data.PointList.Count; i++) {
                    points.Add(new Vector3() { x = m_data.PointList[i].x, y = m_data.PointList[i].y, z = m_data.PointList[i].z });
                }
                return points;
            }

            set {
                List<Vector3> points = value;
                // Clears the stored points, then rebuilds them from the given list.
                m_data.PointList.Clear();
                for (int i = 0; i < points.Count; i++) {
                    m_data.PointList.Add(new cs.CSVector3() { x = points[i].x, y = points[i].y, z = points[i].z });
                }
            }
        }

        public List<bool> BooleanList {
            get { return m_data.BooleanTagList; }
            set {
                // Copies the input first so that assigning the getter's own live list back does
                // not empty it when Clear runs.
                List<bool> newValue = new List<bool>(value);
                m_data.BooleanTagList.Clear();
                for (int i = 0; i < newValue.Count; i++) {
                    m_data.BooleanTagList.Add(newValue[i]);
                }
            }
        }

        public void SetPoint(int index, Vector3 pos) {
            // Only the upper bound is checked; with three points, index 3 logs an error and leaves
            // the points unchanged.
            if (index >= m_data.PointList.Count) {
                Logger.LogError(index + " is larger than PointListCount: " + m_data.PointList.Count, LogLevel.Normal, "NONE");
                return;
            }
            m_data.PointList[index].x = pos.x;
            m_data.PointList[index].y = pos.y;
            m_data.PointList[index].z = pos.z;
        }

        public Vector3 GetPoint(int index) {
            if (index >= m_data.PointList.Count) {
                Logger.LogError(index + " is larger than PointListCount: " + m_data.PointList.Count, LogLevel.Normal, "NONE");
                // An out-of-range index returns Vector3.zero rather than throwing.
                return Vector3.zero;
            }
            cs.CSVector3 point = m_data.PointList[index];
            return new Vector3(point.x, point.y, point.z);
        }

        int m_uniqueId;
        cs.CSDefenceLayoutItem m_data;
        /// <summary>
        /// Holds the next id to hand out; it starts at 0 and each constructor takes its value, then
        /// increments it.
        /// </summary>
        public static int s_UniIdCounter;
        int m_level;
    }
}
