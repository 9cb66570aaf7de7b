/*
 * Plays the clip once at the world origin, at a volume that defaults to 1.
 */
using System;
using UnityEngine;

namespace Assets.Code.Sounds {
  [Serializable]
  public class SoundInfo {
    public AudioClip clip;
    public float volume = 1;

    public void play() => AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
  }
}
