/*
 * Plays one of three songs on a child AudioSource, shows progress in a fill image and cycles songs
 * 1 to 3. MoveToPosition tweens the player into view, stops background music and starts a random
 * song. Update counts down the clip length and moves to the next song when it ends. StopMusic
 * reverses all of that and restores the headphones button through the home controller.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MusicPlayerController : MonoBehaviour
{
    public Image MusicFillImage;
    public List<Sprite> SpriteList;

    Image SongImage; 
    
    int SongInt;
    bool    IsSongPlaying;
    AudioSource PlayAudioSource;
    Vector3 StartPosition;

    float SongLength,SongFullLength;

    void  Start()
    {
        PlayAudioSource = transform.GetChild(0).GetComponent<AudioSource>();

        SongImage = transform.GetChild(0).GetChild(0).GetComponent<Image>();

        IsSongPlaying = false;

        StartPosition = transform.position;
    }

    void  Update()
    {
        if (IsSongPlaying)
        {
            if (SongLength > 0)
            {
                // Example: a 60-second clip with 15 seconds left gives a fill of 45/60 = 0.75.
                SongLength -= Time.deltaTime;
                    MusicFillImage.fillAmount = (SongFullLength - SongLength) /SongFullLength;
            }
            else
            {
                IsSongPlaying = false;
                PlayNextSong();
            }
        }
  
    }

    /// <summary>
    /// Any running tween is removed first so the new move doesn't compete with it; Random.Range
    /// with ints returns 1 to 3 here.
    /// </summary>
    public void MoveToPosition()
    {
        if(GetComponent<iTween>())
            Destroy(GetComponent<iTween>());

        iTween.MoveTo(this.gameObject, new Vector3( 0, 0, transform.position.z), 0.5f);
        SoundManager._Inst.BGMusicToggle(false);
        PlayMusic(Random.Range(1, 4));
        
    }

    void PlayMusic(int MusicInt)
    {
        
        PlayAudioSource.clip = Resources.Load("ChildMusics/ChildMusic" + MusicInt) as AudioClip;
        PlayAudioSource.Play();

        SongLength = PlayAudioSource.clip.length;
        SongFullLength = PlayAudioSource.clip.length;
        SongInt = MusicInt;

        // Song numbers start at 1, so song n uses sprite n-1.
        SongImage.sprite = SpriteList[MusicInt-1];
        IsSongPlaying = true;


    }

    public void PlayNextSong()
    {
        SongInt++;
        // Wraps 3 around to 1; PlayPrevSong wraps 1 around to 3.
        if (SongInt > 3)
            SongInt = 1;
        PlayMusic(SongInt);
    }

    public void PlayPrevSong()
    {
        SongInt--;
        if (SongInt <1)
            SongInt = 3;
        PlayMusic(SongInt);
    }

    public void VolumeChangeButton(float ChangeAmount)
    {
        PlayAudioSource.volume += ChangeAmount;
    }

    public void StopMusic()
    {

        if (GetComponent<iTween>())
            Destroy(GetComponent<iTween>());

        iTween.MoveTo(this.gameObject, StartPosition, 0.5f);
        PlayAudioSource.Stop();
        SoundManager._Inst.BGMusicToggle(true);
        IsSongPlaying = false;
        HomeSceneController._Inst.SetHeadPhonesBack();
    }


}
