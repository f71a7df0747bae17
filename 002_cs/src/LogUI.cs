/*
 * Keeps received log messages in an on-screen scrolling window and, when LogToFile is set, in a
 * UTF-8 file under the persistent data path. Awake stores the instance, opens the shared writer
 * and registers LogOutput as a log callback, which feeds each message to both the file and an
 * in-memory buffer. OnGUI draws a button that toggles a window showing that buffer. The writer is
 * flushed on pause and closed on quit or destroy.
 */
using System.Text;
using System.IO;
using UnityEngine;

public class LogUI : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by all instances; Awake opens it only while it is still null.
	/// </summary>
	static TextWriter textWriter;
	static LogUI m_instance = null;
	public static bool LogToFile = false;
	public static LogUI Instance
	{
		get { return m_instance; }
	}
	string ms_outMsg = string.Empty;
	bool m_bShowLog = false;
	Vector2 m_scrollPosition;
	GUIStyle m_logStyle;
	GUIStyle m_levelStyleBtn;

	public Rect m_log_rectWin;
	public Rect m_log_rectText;
	public Rect m_log_rectPosition;
	public Rect m_log_rectScroll;

	Rect m_btn_show;

    void Awake()
    {
        m_instance = this;
		if( null == textWriter && LogToFile)
		{
            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("{0}/{1}", Application.persistentDataPath, "Debug.Log");
            string path = sb.ToString();
			bool append = false;
			// The do-while(false) is a block that can be left with break: append stays false, so
			// the file is overwritten, when it doesn't exist or is over 4 MB. For example, a
			// 5,242,880-byte file gives 5.0, which is over 4.0, so logging starts fresh.
			do 
			{
				if(!File.Exists(path))
					break;

				FileInfo info = new FileInfo(path);
				float size = info.Length;
				
				size = size / 1024f / 1024f;
				if (size > 4.0f)
					break;
				
				append = true;
			} while (false);
			textWriter = new StreamWriter(path, append, Encoding.UTF8);
		}
		BuglyAgent.RegisterLogCallback( LogOutput );
    }

	void OnDestroy()
	{
		m_instance = null;
		Application.RegisterLogCallback( null );
		FlushLogWriter();
	}
	
	void OnApplicationQuit()
	{
		FlushLogWriter();
	}
	
	void OnApplicationPause(bool paused)
	{
		if( paused && null != textWriter )
		{
			textWriter.Flush();
		}
	}

	void FlushLogWriter()
	{
		if( null != textWriter )
		{
			textWriter.Flush();
			textWriter.Close();
			// Clearing it means a second call, such as quit followed by destroy, does nothing.
			textWriter = null;
			Logger.Log( "flush writer", LogLevel.Info, "Log" );
		}
	}

	void LogOutput( string str, string stack, LogType type )
	{
		Write( str );
		WriteLog( str );
	}

	void Write( string str )
	{
		if( null != textWriter && LogToFile)
		{
			textWriter.WriteLine( str );
		}
	}

	public void WriteLog( string log )
	{
		// The newest message goes first, followed by a blank line.
		ms_outMsg = log + "\r\n\r\n" + ms_outMsg ;
		// Past 10000 characters the buffer is cut to its first 8000, which drops the oldest text
		// and leaves room before the next cut.
		if( ms_outMsg.Length > 10000 )
		{
			ms_outMsg = ms_outMsg.Substring(0, 8000);
		}
	}

	void OnGUI()
	{
		InitFont();
		if (GUI.Button(m_btn_show, "Log", m_levelStyleBtn) )
		{
			m_bShowLog = !m_bShowLog;
		}

		if(m_bShowLog ) 
			ShowLog();
	}

	void ShowLog()
	{
		GUI.color = Color.green;
		m_log_rectWin = GUI.Window(0, m_log_rectWin, DoMyWindow,string.Empty);
		
	}
	void DoMyWindow(int windowID)
	{
		m_scrollPosition = GUI.BeginScrollView(m_log_rectPosition, m_scrollPosition, m_log_rectScroll);
		
		GUI.Label(m_log_rectText, ms_outMsg, m_logStyle);
		
		GUI.EndScrollView();
	}

	void InitFont()
	{
		// The styles and rectangles are built once, on the first OnGUI call, and sized from the
		// screen at that moment.
		if (null == m_logStyle)
		{
			m_scrollPosition[0] = 0f;
			m_scrollPosition[1] = 0f;

			m_logStyle = new GUIStyle(GUI.skin.label);
			m_logStyle.normal.textColor = Color.white;
			m_logStyle.alignment = TextAnchor.UpperLeft;
			m_logStyle.fontSize = Screen.width / 40;

			m_levelStyleBtn = new GUIStyle(GUI.skin.button);
			m_levelStyleBtn.normal.textColor = Color.white;
			m_levelStyleBtn.alignment = TextAnchor.MiddleCenter;
			m_levelStyleBtn.fontSize = Screen.width / 51;



			m_btn_show = new Rect(5,   Screen.height/2, Screen.width / 20, Screen.height / 20);
			m_log_rectWin = new Rect( 5, Screen.height / 8, Screen.width * 4 / 5, Screen.height * 6 / 8);
			// The text and scroll areas are ten times the window height so that long logs can
			// scroll; on a 1920x1080 screen the window is 1536x810, so they are 8100 tall.
			m_log_rectText = new Rect( 0, 0, m_log_rectWin.width - 40  , m_log_rectWin.height * 10);
			m_log_rectPosition = new Rect(5, 5 , m_log_rectWin.width - 10  , m_log_rectWin.height - 10);
			m_log_rectScroll = new Rect(0, 0,  m_log_rectWin.width - 30   , m_log_rectWin.height * 10 );
		}
	}
}
