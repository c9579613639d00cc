// Stand-in for the Android native dialog plugin (namespace UnionAssets.FLE): Create records and prints the
// dialog, then waits for the user's button (the host's `gui YES` or `gui NO`) and dispatches "complete"
// with it as the event data.
using System;
using System.Collections.Generic;

namespace UnionAssets.FLE
{
	public enum AndroidDialogResult { YES, NO }

	public class CEvent
	{
		public string name;
		public object dispatcher;
		public object data;
	}

	public class AndroidDialog
	{
		public string title, message;
		List<KeyValuePair<string, Action<CEvent>>> _listeners = new List<KeyValuePair<string, Action<CEvent>>>();

		public static AndroidDialog Create(string title, string message)
		{
			SdkPump.Call("AndroidDialog.Create", title, message);
			AndroidDialog d = new AndroidDialog { title = title, message = message };
			UnityEngine.Engine.Print($"[AndroidDialog] {title}: {message} [YES] [NO]");
			SdkPump.Later(d.wait);
			return d;
		}

		// each frame until a button is chosen
		void wait()
		{
			foreach (AndroidDialogResult r in new[] { AndroidDialogResult.YES, AndroidDialogResult.NO })
				if (UnityEngine.GUI.clicked.Remove(r.ToString())) { dispatch("complete", (int)r); return; }
			SdkPump.Later(wait);
		}

		public void addEventListener(string name, Action<CEvent> listener)
		{
			_listeners.Add(new KeyValuePair<string, Action<CEvent>>(name, listener));
		}

		public void removeEventListener(string name, Action<CEvent> listener)
		{
			_listeners.Remove(new KeyValuePair<string, Action<CEvent>>(name, listener));
		}

		void dispatch(string name, object data)
		{
			foreach (KeyValuePair<string, Action<CEvent>> l in _listeners.ToArray())
				if (l.Key == name) l.Value(new CEvent { name = name, dispatcher = this, data = data });
		}
	}
}
