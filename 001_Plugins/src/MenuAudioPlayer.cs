/*
 * Starts one menu music track, picked at random from three, when the object starts. It sets
 * TimeDependent to false on the returned player.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MenuAudioPlayer : MonoBehaviour
{
    private  readonly List<Assets.Scripts.PrefabType> _audioClips;

    public MenuAudioPlayer()
    {
        _audioClips = new List<Assets.Scripts.PrefabType>
        {
            Assets.Scripts.PrefabType.MenuMusic0,
            Assets.Scripts.PrefabType.MenuMusic1,
            Assets.Scripts.PrefabType.MenuMusic2
        };
    } 

    private void Start()
    {
        if (_audioClips.Any()) //draw a random theme to play 
        {
            // Random.Range with int arguments excludes the maximum, so the index falls between 0
            // and Count - 1.
            AudioManager.AudioPlayer audioPlayer = AudioManager.Instance.Play2D(_audioClips[Random.Range(0, _audioClips.Count)],
                this);
            audioPlayer.TimeDependent = false;
        }
    }
}
