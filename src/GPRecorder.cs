using System.Collections.Generic;

/// <summary>
/// Collects named events into a recording between startNewRecording and endRecording, then sends
/// the recording through its connection; an event outside a recording is dropped.
/// </summary>
public class GPRecorder
{
	[System.Serializable]
	public class Event
	{
		public string name;
		public string info;
		public float time;
	}

	[System.Serializable]
	public class Recording
	{
		public string appName;
		public List<Event> events = new List<Event>();
	}

	GPRConnection connection;
	System.Func<float> timeSource;
	Recording recording;

	public static GPRecorder construct(GPRConnection connection, System.Func<float> timeSource)
	{
		var recorder = new GPRecorder();
		recorder.connection = connection;
		recorder.timeSource = timeSource;
		return recorder;
	}

	public void startNewRecording()
	{
		recording = new Recording();
		recording.appName = connection.appName;
	}

	public void addEvent(string name, string info)
	{
		if(recording == null)
			return;
		var e = new Event();
		e.name = name;
		e.info = info;
		e.time = timeSource();
		recording.events.Add(e);
	}

	public void endRecording()
	{
		connection.send(recording);
		recording = null;
	}
}
