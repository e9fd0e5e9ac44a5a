/*
 * Lazily created shared recorder that sends photo events as JSON through a GPRConnection. Each
 * public method puts one named event and its info string into its own start, add and end
 * recording. Each recording is timestamped by Time.time.
 */
using UnityEngine;

public class TBStatistics {

	static TBStatistics shared;
	
	GPRConnection connection;
	GPRecorder recorder;
	
	TBStatistics () {
		connection = GPRConnection.constructWithIpLink ("http://stats.example/secure/home_server/save_load_ip.php", 443, "TBAR");
		connection.method = GPRConnection.SerializeMethod.JSON;
		
		recorder = GPRecorder.construct (connection, () => Time.time);
	}
	
	public static TBStatistics Shared {
		get {
			// Created on the first access to Shared; the constructor is private, so this holds the
			// only instance.
			if (shared == null) {
				shared = new TBStatistics ();
			}
			
			return shared;
		}
	}
	
	public void photoTaken (string info) {
		recorder.startNewRecording ();
		recorder.addEvent ("photo taken", info);
		recorder.endRecording ();
	}
	
	public void photoSaved (string info) {
		recorder.startNewRecording ();
		recorder.addEvent ("photo saved", info);
		recorder.endRecording ();
	}
	
	public void photoAttemptedToShared (string info) {
		recorder.startNewRecording ();
		recorder.addEvent ("photo shared", info);
		recorder.endRecording ();
	}
}
