/*
 * Plays sound effects loaded from Resources by name on its own AudioSource and toggles background
 * music on the AudioSource of its first child. Each effect replaces the previous clip, so only one
 * effect plays at a time.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager _Inst;

    public void  BGMusicToggle(bool SetTo)
    {
        if(SetTo)
        {
            if(!transform.GetChild(0).GetComponent<AudioSource>().isPlaying)
                transform.GetChild(0).GetComponent<AudioSource>().Play();
        }
        else
        {
            transform.GetChild(0).GetComponent<AudioSource>().Stop();
        }

    }

    void Start ()
    {
        // Set in Start, so callers can use _Inst only after this object's Start has run.
        _Inst = this;
    }

    public void PlayMusicByString(string FileName , bool LoopIt = false)
    {
        GameAudioSource().clip = Resources.Load<AudioClip>("Sounds/Sounds/"+ FileName);
        GameAudioSource().loop = LoopIt;
        GameAudioSource().Play();
    }

    public void StopMusic()
    {
        GameAudioSource().Stop();
        GameAudioSource().loop = false;
    }
    
    AudioSource GameAudioSource()
    {
        return GetComponent<AudioSource>();
    }
    
}
