// Stand-in for uniSWF: pumpkin.events (CEvent, EventDispatcher) and pumpkin.swf.MovieClip, a timeline of labelled frames.
using System;
using System.Collections.Generic;

namespace pumpkin.events
{
	public class CEvent
	{
		public const string ENTER_FRAME = "enterFrame";

		public string type;

		public CEvent(string type) { this.type = type; }
	}

	public class EventDispatcher
	{
		readonly Dictionary<string, List<Action<CEvent>>> mListeners = new Dictionary<string, List<Action<CEvent>>>();

		public void addEventListener(string type, Action<CEvent> listener)
		{
			List<Action<CEvent>> list;
			if (!mListeners.TryGetValue(type, out list)) mListeners[type] = list = new List<Action<CEvent>>();
			if (!list.Contains(listener)) list.Add(listener);
		}

		public void removeEventListener(string type, Action<CEvent> listener)
		{
			List<Action<CEvent>> list;
			if (mListeners.TryGetValue(type, out list)) list.Remove(listener);
		}

		public void removeAllEventListeners(string type) { mListeners.Remove(type); }

		public bool hasEventListener(string type)
		{
			List<Action<CEvent>> list;
			return mListeners.TryGetValue(type, out list) && list.Count > 0;
		}

		public void dispatchEvent(CEvent e)
		{
			List<Action<CEvent>> list;
			if (!mListeners.TryGetValue(e.type, out list)) return;
			foreach (Action<CEvent> l in list.ToArray()) l(e);
		}
	}
}

namespace pumpkin.swf
{
	using pumpkin.events;

	/// A timeline: frames numbered from 1, some starting a label; plays one frame per enterFrame.
	public class MovieClip : EventDispatcher
	{
		/// Frame where each label starts.
		public readonly Dictionary<string, int> labels = new Dictionary<string, int>();
		public bool visible = true;
		int mTotal = 1;
		int mFrame = 1;
		bool mPlaying = true;

		public int totalFrames { get { return mTotal; } set { mTotal = Math.Max(1, value); } }
		public int currentFrame { get { return mFrame; } }

		/// The label of the frame shown, or of the last label before it.
		public string currentLabel
		{
			get
			{
				string best = null;
				int at = 0;
				foreach (KeyValuePair<string, int> l in labels)
					if (l.Value <= mFrame && l.Value >= at) { best = l.Key; at = l.Value; }
				return best;
			}
		}

		public void gotoAndPlay(string label) { int f; if (labels.TryGetValue(label, out f)) mFrame = f; mPlaying = true; }
		public void gotoAndStop(int frame) { mFrame = Math.Max(1, Math.Min(frame, mTotal)); mPlaying = false; }
		public void stop() { mPlaying = false; }

		/// Moves on one frame (holding on the last) and sends ENTER_FRAME.
		public void enterFrame()
		{
			if (mPlaying && mFrame < mTotal) ++mFrame;
			dispatchEvent(new CEvent(CEvent.ENTER_FRAME));
		}
	}
}
