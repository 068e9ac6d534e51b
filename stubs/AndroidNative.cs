// Stand-in for the Android native plugin: the device's dialogs, and the Google Play sign-in and
// achievements service. Nothing is shown: each dialog keeps its title and text, and the one at the
// device (the start or a test) answers the dialog that is up with Answer.
using System;
using System.Collections.Generic;

public class CEvent
{
	public object dispatcher;
	public object data;
}

public class AndroidPopUp
{
	// The dialog on the screen, until it is answered.
	public static AndroidPopUp shown;

	public string title;
	public string message;
	List<KeyValuePair<string, Action<CEvent>>> listeners = new List<KeyValuePair<string, Action<CEvent>>> ();

	public void addEventListener (string eventName, Action<CEvent> listener)
	{
		listeners.Add (new KeyValuePair<string, Action<CEvent>> (eventName, listener));
	}

	public void removeEventListener (string eventName, Action<CEvent> listener)
	{
		listeners.Remove (new KeyValuePair<string, Action<CEvent>> (eventName, listener));
	}

	// The dialog closes, and "complete" carries the answer to the listeners.
	public void Answer (object result)
	{
		shown = null;
		foreach (KeyValuePair<string, Action<CEvent>> l in listeners.ToArray ())
			if (l.Key == "complete")
				l.Value (new CEvent { dispatcher = this, data = result });
	}

	protected static T Show<T> (T popUp, string title, string message) where T : AndroidPopUp
	{
		popUp.title = title;
		popUp.message = message;
		shown = popUp;
		return popUp;
	}
}

public enum AndroidDialogResult { YES, NO }

public class AndroidMessage : AndroidPopUp
{
	public static AndroidMessage Create (string title, string message) { return Show (new AndroidMessage (), title, message); }
}

public class AndroidDialog : AndroidPopUp
{
	public static AndroidDialog Create (string title, string message) { return Show (new AndroidDialog (), title, message); }
}

public class AndroidRateUsPopUp : AndroidPopUp
{
	public string url;

	public static AndroidRateUsPopUp Create (string title, string message, string url) { return Show (new AndroidRateUsPopUp { url = url }, title, message); }
}

public static class SA_Singleton<T> where T : new ()
{
	public static T instance = new T ();
}

public class GooglePlayConnection
{
	public bool connected;

	public void connect () { connected = true; }
}

public class GooglePlayManager
{
	public List<string> achievements = new List<string> ();

	public void reportAchievement (string id) { achievements.Add (id); }
}
