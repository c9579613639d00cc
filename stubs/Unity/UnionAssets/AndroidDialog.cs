// Stand-in for the Android native dialog plugin (namespace UnionAssets.FLE): Create records the dialog
// and on a later frame dispatches "complete" with the button in AndroidDialog.answer (set by the host;
// default NO) as the event data.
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
		public static AndroidDialogResult answer = AndroidDialogResult.NO;

		public string title, message;
		List<KeyValuePair<string, Action<CEvent>>> _listeners = new List<KeyValuePair<string, Action<CEvent>>>();

		public static AndroidDialog Create(string title, string message)
		{
			SdkPump.Call("AndroidDialog.Create", title, message);
			AndroidDialog d = new AndroidDialog { title = title, message = message };
			SdkPump.Later(() => d.dispatch("complete", (int)answer));
			return d;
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
