/*
 * Wraps UnityEngine.Debug so that each message carries a local timestamp and a category, is capped
 * in length, and is dropped when its category has been switched off. Every public entry point
 * except EnableOutput first announces the category through OnCategoryDetected, even while output
 * is off, so listeners learn every category in use. ActivateCategory maintains the
 * ignored-category list that the three log methods consult, and EnableOutput flips a global switch
 * checked before any message is built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// Because each alias shares the value of one base level, a test such as level == LogLevel.Low
    /// is also true for Verbose, Debug, DEBUG and Detail.
    /// </summary>
    public enum LogLevel
    {
        Low,
        Normal,
        High,
        // The other names the game passes, joined to the three levels above.
        Verbose = Low, Debug = Low, DEBUG = Low, Detail = Low,
        Info = Normal, INFO = Normal, Log = Normal, Data = Normal, Architecture = Normal,
        Warning = High, WARNING = High, Error = High, ERROR = High, Important = High
    }

    public static class Logger
    {
        /// <summary>
        /// Raised with the category string before the enabled and ignore checks, so it fires even
        /// for messages that are then dropped.
        /// </summary>
        public static event Action<string> OnCategoryDetected;

        private const string      NO_CATEGORY = "NONE";
        private const int         MAX_LENGTH  = 10000;

        private static             List<string>      s_ignoredCategories = new List<string>();
        private static             Dictionary<string, bool> s_categoryStates    = new Dictionary<string, bool>();
        private static             bool              s_enabled           = true;


        /// <summary>
        /// Calls to Log are removed at compile time unless UNITY_EDITOR or LOG is defined, so their
        /// arguments are not evaluated in other builds; LogError and LogWarning carry no such
        /// attribute.
        /// </summary>
        [Conditional("UNITY_EDITOR"), Conditional("LOG")]
        public static void Log(object message, LogLevel level = LogLevel.Normal, string category = NO_CATEGORY)
        {
            if(OnCategoryDetected != null)
            {
                OnCategoryDetected(category);
            }

            if(!s_enabled)
            {
                return;
            }

            if(level == LogLevel.Low || level == LogLevel.Normal)
            {
                if(s_ignoredCategories.Contains(category))
                {
                    return;
                }
            }

            // A null message throws here, after OnCategoryDetected has already fired and before
            // anything reaches the console.
            string strMessage = message.ToString();
            // For example, a 12000-character message keeps its first 10000 characters, followed by
            // the too-long marker.
            if(strMessage.Length > MAX_LENGTH)
            {
                strMessage = strMessage.Substring(0, MAX_LENGTH) + "**MESSAGE TOO LONG**";
            }
            

            // This check applies at every level, so an ignored category is silenced here for High
            // messages too.
            if(!s_ignoredCategories.Contains(category))
            {
                UnityEngine.Debug.Log(string.Format("{0}", GetLoggerMsg(category, strMessage)));
            }
        }

        public static void LogError(object message, LogLevel level = LogLevel.Normal, string category = "NONE")
        {
            if(OnCategoryDetected != null)
            {
                OnCategoryDetected(category);
            }

            if(!s_enabled)
            {
                return;
            }

            string strMessage = message.ToString();
            if(strMessage.Length > MAX_LENGTH)
            {
                strMessage = strMessage.Substring(0, MAX_LENGTH) + "**MESSAGE TOO LONG**";
            }

            if(!s_ignoredCategories.Contains(category))
            {
                UnityEngine.Debug.LogError(string.Format("{0}", GetLoggerMsg(category, strMessage)));
            }
        }

        public static void LogWarning(object message, LogLevel level = LogLevel.Normal, string category = "NONE")
        {
            if(OnCategoryDetected != null)
            {
                OnCategoryDetected(category);
            }

            if(!s_enabled)
            {
                return;
            }

            string strMessage = message.ToString();
            if(strMessage.Length > MAX_LENGTH)
            {
                strMessage = strMessage.Substring(0, MAX_LENGTH) + "**MESSAGE TOO LONG**";
            }
            if(!s_ignoredCategories.Contains(category))
            {
                UnityEngine.Debug.LogWarning(string.Format("{0}", GetLoggerMsg(category, strMessage)));
            }
        }

        /// <summary>
        /// Uses local time, so a call at 9:05:03.007 with category NONE and message hi yields
        /// "[09:05:03.007] NONE*hi".
        /// </summary>
        private static string GetLoggerMsg(string category, string msg)
        {
            DateTime time = DateTime.Now;
            return string.Format("[{0:00}:{1:00}:{2:00}.{3:000}] {4}*{5}", time.Hour, time.Minute, time.Second, time.Millisecond, category, msg);
        }

        public static void ActivateCategory(string category, bool enabled)
        {
            if(OnCategoryDetected != null)
            {
                OnCategoryDetected(category);
            }

            // s_categoryStates records every category's last switch, disabled ones included.
            s_categoryStates[category] = enabled;
            // The Contains checks keep each category in the ignored list at most once, so a single
            // Remove fully re-enables it.
            if(enabled)
            {
                if(s_ignoredCategories.Contains(category))
                {
                    s_ignoredCategories.Remove(category);
                }
            }
            else
            {
                if(!s_ignoredCategories.Contains(category))
                {
                    s_ignoredCategories.Add(category);
                }
            }
        }
        /// <summary>
        /// Affects only console output; OnCategoryDetected still fires while output is disabled.
        /// </summary>
        public static void EnableOutput(bool enable)
        {
            s_enabled = enable;
        }
    }
}
