using System;
using System.IO;
using UnityEngine;

namespace UnityEditor.XCodeEditor {
    public class XClass : IDisposable {
        private string filePath;
        /// <summary>
        /// load a xx.cs file
        /// </summary>
        /// <param name='fPath'>
        /// F path.
        /// </param>
        public XClass(string fPath) {
            filePath = fPath;
            if( !File.Exists( filePath )) {
                Debug.LogError(filePath+"路径下文件不存在");
                return;
            }
        }
        /// <summary>
        /// add the text after below. 
        /// </summary>
        /// <param name='below'>
        /// Below.
        /// </param>
        /// <param name='text'>
        /// Text.
        /// </param>
        public void WriteBelow(string below, string text)
        {
            // Each call opens and closes its own reader and writer, so no handle stays open
            // between calls. If the file was missing at construction, this constructor throws
            // here.
            StreamReader reader = new StreamReader(filePath);
            string file = reader.ReadToEnd();
            reader.Close ();
            
            int index = file.IndexOf(below);
            if (index == -1) {
                Debug.LogError(filePath+"中没有找到标致"+below);
                return;
            }
            
            // This searches backwards from the character just after the marker. For "x\nMARK;\ny"
            // with marker "MARK;" (index 2, length 5) it finds the newline at 7, giving
            // "x\nMARK;\nTEXT\n\ny". The text lands below the marker only when the marker ends its
            // line. Otherwise it goes above the marker's line.
            int lastIndex = file.LastIndexOf("\n", index + below.Length);
            file = file.Substring(0, lastIndex) + "\n" +  text + "\n" + file.Substring(lastIndex);
            
            StreamWriter writer = new StreamWriter(filePath);
            writer.Write(file);
            writer.Close();
        }
        /// <summary>
        /// replace the text below to a new text. 
        /// </summary>
        /// <param name='below'>
        /// Below.
        /// </param>
        /// <param name='newText'>
        /// New text.
        /// </param>
        public void Replace(string below, string newText)
        {
            StreamReader reader = new StreamReader(filePath);
            string file = reader.ReadToEnd();
            reader.Close ();
            
            int index = file.IndexOf(below);
            if (index == -1) {
                Debug.LogError(filePath+"中没有找到标致"+below);
                return;
            }
            
            // Every occurrence is replaced, not just the first one found above.
            file = file.Replace( below, newText );
            
            StreamWriter writer = new StreamWriter(filePath);
            writer.Write(file);
            writer.Close();
        }

        #region IDisposable Members

        /// <summary>
        /// Nothing is held between calls, so disposal has nothing to release.
        /// </summary>
        public void Dispose ()
        {
            // do nothing
        }

        #endregion
    }
}
