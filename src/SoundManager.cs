/*
 * Wraps two AudioSources: one plays indexed music tracks with per-track loop flags, and the other
 * plays indexed effects as one-shots. bgmPlay reads bgmtrack and bgmloopf at the same index, so
 * valid music indices are 0 to 15.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    // 呼び出したいソースとクリップをパラメータにしておく
    public AudioSource bgmSource;
    public AudioSource seSource;
    public AudioClip[] bgmtrack = new AudioClip[16];
    public AudioClip[] setrack = new AudioClip[9];
    /// <summary>
    /// Tracks 1 and 13 play once; the rest loop.
    /// </summary>
    public bool[] bgmloopf = new bool[16]{
        true, false, true, true, true,
        true, true, true, true, true,
        true, true, true, false, true, true
    };

    void Start () {

    }

    public void bgmPlay(int track, float vol){
        bgmSource.clip = bgmtrack[track];
        bgmSource.volume = vol;
        bgmSource.loop = bgmloopf[track];
        bgmSource.Play();
    }

    public void bgmVolC(float vol){
        bgmSource.volume = vol;
    }

    public void bgmStop(){
        bgmSource.Stop();
    }

    public bool bgmCheck(){
        return bgmSource.isPlaying;
    }

    public void sePlay(int track, float vol){
        // PlayOneShot leaves seSource.clip unchanged, so effects can overlap.
        seSource.PlayOneShot(setrack[track], vol);
    }
}
