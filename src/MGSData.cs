/*
 * Component holding the sound table and the sound groups, both indexed lists, and applying an
 * entry's clip and volume to an AudioSource by id.
 */
using System;
using Collections;
using UnityEngine;

public class MGSData : MonoBehaviour
{
    public SoundInfoList soundInfos;

    public GroupList groups;

    internal void setClip(AudioSource audioSource, int id)
    {
        var si = soundInfos[id];
        // A clip loaded at runtime into clipFromFile, which is never serialized, takes priority
        // over the clip assigned in the asset.
        if (si.clipFromFile)
            audioSource.clip = si.clipFromFile;
        else
            audioSource.clip = si.clip;
        audioSource.volume = si.volume;
    }

    [Serializable]
    public class SoundInfo
    {
        public string name;

        public AudioClip clip;

        public float volume;

        /// <summary>
        /// When files are loaded, groupId picks a group whose name becomes the sound's folder.
        /// </summary>
        public int groupId;
        public int order;

        [NonSerialized]
        public AudioClip clipFromFile;

        public SoundInfo()
        {
            this.name = "new sound";
            this.volume = 1f;
        }

        public override string ToString()
        {
            return name;
        }
    }

    [Serializable]
    public class SoundInfoList : ConstantIndexedList<SoundInfo>
    {
    }

    [Serializable]
    public class GroupList : ConstantIndexedList<group>
    {
    }

    [Serializable]
    public class group
    {

        public string name;

        public int[] soundIds;

        public group()
        {
            this.name = "new group";
        }

        public override string ToString()
        {
            return name;
        }
    }
}
