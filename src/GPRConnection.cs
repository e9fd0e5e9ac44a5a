using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Delivers recordings to the statistics server: the IP link is asked once for the server's
/// address, then each recording is posted, in order, to that address and port.
/// </summary>
public class GPRConnection
{
	public enum SerializeMethod
	{
		JSON,
	}

	/// <summary>
	/// Runs the deliveries; made again when the scene that held it is gone.
	/// </summary>
	class Sender : MonoBehaviour
	{
	}

	public SerializeMethod method;
	public string appName;
	string ipLink;
	int port;
	WWW ipRequest;
	Queue<GPRecorder.Recording> recordings = new Queue<GPRecorder.Recording>();
	Sender sender;
	bool delivering;

	public static GPRConnection constructWithIpLink(string ipLink, int port, string appName)
	{
		var connection = new GPRConnection();
		connection.ipLink = ipLink;
		connection.port = port;
		connection.appName = appName;
		return connection;
	}

	public void send(GPRecorder.Recording recording)
	{
		recordings.Enqueue(recording);
		if(sender == null || !delivering)
		{
			if(sender == null)
			{
				sender = new GameObject("gpr connection").AddComponent<Sender>();
				Object.DontDestroyOnLoad(sender.gameObject);
			}
			delivering = true;
			sender.StartCoroutine(deliver());
		}
	}

	string serialize(GPRecorder.Recording recording)
	{
		switch(method)
		{
			case SerializeMethod.JSON:
				return SimpleJson.SimpleJson.SerializeObject(recording);
		}
		return null;
	}

	IEnumerator deliver()
	{
		if(ipRequest == null)
			ipRequest = new WWW(ipLink);
		yield return ipRequest;
		// A link that fails is asked again with the next recording.
		if(!string.IsNullOrEmpty(ipRequest.error))
		{
			ipRequest = null;
			delivering = false;
			yield break;
		}

		string address = "http://" + ipRequest.text.Trim() + ":" + port + "/";
		while(recordings.Count > 0)
		{
			var www = new WWW(address, Encoding.UTF8.GetBytes(serialize(recordings.Dequeue())));
			yield return www;
		}
		delivering = false;
	}
}
