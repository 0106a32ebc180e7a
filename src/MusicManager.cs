/*
 * Lazily created singleton holding music and sound on/off flags, both off at first. Setting either
 * property stores the value, then raises the matching event, even when the value is unchanged.
 * BitSpirit reads Isopensound before playing its click sound.
 */
using UnityEngine;

public class MusicManager {

    private static MusicManager instance;


    private MusicManager() { 
        
    }
    public static  MusicManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MusicManager();
            }
            return instance;
        }
    }

    public delegate void MyDelegateMusic(bool istrue);
    /// <summary>
    /// Subscribers receive the new flag each time Isopenmusic is set.
    /// </summary>
    public event MyDelegateMusic MyEventMusic;

    public delegate void MyDelegateSound(bool istrue);
    public event MyDelegateSound MyEventSound;

    public void ChangeMusic(bool istrue)
    {
        if (MyEventMusic != null)
        {
            MyEventMusic(istrue);
        }
    }


    public void ChangeSound(bool istrue)
    {
        if (MyEventSound != null)
        {
            MyEventSound(istrue);  
        }
    }

    public bool Isopenmusic
    {
        get
        {
            return isopenmusic;
        }
        set
        {
            // Stored before the event fires, so handlers reading Isopenmusic see the new value.
            isopenmusic = value;
            ChangeMusic(isopenmusic);
        }
    }
    public bool Isopensound
    {
        get
        {
            return isopensound;
        }
        set
        {
            isopensound = value;
            ChangeSound(isopensound);
        }
    }
    private bool isopenmusic=false;
    private bool isopensound = false;


}
