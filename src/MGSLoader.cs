/*
 * Loads external .wav files for every sound in an MGSData at startup and, once all requests
 * finish, stores each usable clip on its sound entry. Start queues one WWW request per sound and
 * logs the paths it built. Update polls and drops finished requests, then optionally loads a level
 * and disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class MGSLoader : MonoBehaviour
{

    public MGSData soundData;
    public string levelName;
    public bool openLevelOnFinish;

    class clipElement
    {
        public WWW www;
        public MGSData.SoundInfo soundInfo;

        public int listIndex;

        public clipElement(WWW w, MGSData.SoundInfo soundInfo)
        {
            this.www = w;
            this.soundInfo = soundInfo;
        }
    }

    List<clipElement> wwws;
    StringBuilder soundPaths;

    void Start()
    {

        wwws = new List<clipElement>();

        soundPaths = new StringBuilder();

        foreach (var i in soundData.soundInfos)
        {
            readClipFromFile(i.Value, string.Empty);

        }

        Debug.Log(soundPaths.ToString());
    }

    string globalizeLocalPath(string localPath, string desc)
    {

        addDescription(localPath, desc);
        string s = Application.dataPath;

        // On macOS the data folder lies inside the app bundle, so going up two levels reaches the
        // folder beside the app.
        if (Application.platform == RuntimePlatform.OSXPlayer)
            s += "/../../";
        else
            s += "/../";

        s += "sounds/" + localPath;


        s = escaped("file://" + s);
        return s;
    }

    void addDescription(string path, string description)
    {

        int factor = description.Length;


        soundPaths.Append(description);

        // Pads the description with dashes to 30 characters; a description longer than 30 makes
        // the count negative and the string constructor throws.
        soundPaths.Append(new string('-', 30 - factor));

        soundPaths.Append(path);
        soundPaths.Append("\r\n");
    }

    void readClipFromFile(MGSData.SoundInfo si, string description)
    {
        // A sound named shot in group weapons gives weapons/shot.wav; without a matching group the
        // file sits directly in sounds.
        string fileName = si.name + ".wav";

        MGSData.group group;
        if (soundData.groups.tryGetElement(si.groupId, out group))
            fileName = group.name + "/" + fileName;

        string s = globalizeLocalPath(fileName, description);
        var www = new WWW(s);

        var c = new clipElement(www, si);
        wwws.Add(c);

        soundPaths.Append("\r\n");
    }

    private string escaped(string url)
    {
        return url.Replace(" ", "%20");
    }

    void Update()
    {
        for (int i = 0; i < wwws.Count; )
        {
            var e = wwws[i];

            var www = e.www;
            if (www.isDone)
            {
                AudioClip c = www.GetAudioClip(false);
                // An empty or failed clip leaves clipFromFile unset, so setClip keeps using the
                // asset's clip.
                if (c && c.length > 0)
                {

                    e.soundInfo.clipFromFile = c;
                }
                CommonCollections.FastRemoveAt(wwws, i);
            }
            else
            {

                i++;
            }


        }

        if (wwws.Count <= 0)
        {


            if (openLevelOnFinish)
            {
                staticInstance = soundData;
                Application.LoadLevel(levelName);
            }
            enabled = false;
        }
    }

    static MGSData staticInstance;


}
