/*
 * Plays game sound effects on two AudioSource channels: a one-shot rotation clip, and a looping
 * water-drop clip that a tag can hold on either channel. PlayWaterSound claims a free channel and
 * records the tag in waterDic. StopWaterSound looks the tag up and only flags that channel to
 * fade. Update then lowers the channel's volume each frame and calls StopSound, which stops the
 * source and resets its clip and volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSoundObjectScript : MonoBehaviour {

    bool gameSoundStopping1 = false;
    bool gameSoundStopping2 = false;

    AudioSource[] adsArray;
    AudioSource ads1;
    AudioSource ads2;

    Dictionary<string, int> waterDic;

	void Awake () {
        // Channels 1 and 2 are the first two AudioSource components, so the object needs at least
        // two or the indexing throws.
        adsArray = GetComponents<AudioSource>();
        ads1 = adsArray[0];
        ads2 = adsArray[1];
        waterDic = new Dictionary<string, int>();
	}

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		// Volume drops by 1 per second, so a fade from full volume takes about one second, e.g. 50
		// frames of 0.02 s. Because of the else, channel 2 only fades in frames where channel 1 is
		// not fading.
		if(gameSoundStopping1 && ads1.isPlaying)
        {
            ads1.volume -= 1.0f * Time.deltaTime;
            if(ads1.volume <= 0)
            {
                StopSound(1);
            }
        }
        else if(gameSoundStopping2 && ads2.isPlaying)
        {
            ads2.volume -= 1.0f * Time.deltaTime;
            if(ads2.volume <= 0)
            {
                StopSound(2);
            }
        }
	}

    /// <summary>
    /// 播放一次太极旋转的声音，音量为特效音量
    /// </summary>
    public void PlayRotate()
    {
        AudioSource ads = GetComponent<AudioSource>();
        ads.PlayOneShot(Resources.Load<AudioClip>("Sounds/太极旋转"));
    }

    /// <summary>
    /// F5和F9的触发事件，开始播放水滴移动的声音
    /// </summary>
    public void PlayWaterSound(string targetTag)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/水滴移动");
        // Channel 1 is tried first. When both channels are playing, the request is dropped and no
        // tag is recorded.
        if(ads1.isPlaying)
        {
            if(!ads2.isPlaying)
            {
                ads2.clip = clip;
                ads2.loop = true;
                ads2.Play();
                // Add throws if this tag already holds a channel.
                waterDic.Add(targetTag, 2);
            }
        }
        else
        {
            ads1.clip = clip;
            ads1.loop = true;
            ads1.Play();
            waterDic.Add(targetTag, 1);
        }
    }

    /// <summary>
    /// F5和F9的结束事件，开始关闭水滴移动的声音
    /// </summary>
    public void StopWaterSound(string targetTag)
    {
        // A tag that never got a channel, including one dropped while both channels were busy,
        // stops nothing.
        if(ads1.isPlaying && ads1.clip != null && waterDic.GetValueOrDefault(targetTag) == 1)
        {
            // The name check keeps a channel that now holds another clip from being faded out.
            if(ads1.clip.name.Equals("水滴移动"))
            {
                waterDic.Remove(targetTag);
                StartStopSound(1);
            }
        }
        else if(ads2.isPlaying && ads2.clip != null && waterDic.GetValueOrDefault(targetTag) == 2)
        {
            if(ads2.clip.name.Equals("水滴移动"))
            {
                waterDic.Remove(targetTag);
                StartStopSound(2);
            }
        }
    }

    /// <summary>
    /// Only raises the flag; the fade and the final stop happen in later Update frames. Channels
    /// other than 1 and 2 are ignored.
    /// </summary>
    public void StartStopSound(int channel)
    {
        if(channel == 1)
        {
            gameSoundStopping1 = true;
        }
        else if(channel == 2)
        {
            gameSoundStopping2 = true;
        }
    }

    public void StopSound(int channel)
    {
        if(channel == 1)
        {
            ads1.Stop();
            // Clearing the clip makes a later StopWaterSound skip this channel, and resetting
            // volume to 1 undoes the fade for the next sound.
            ads1.clip = null;
            ads1.volume = 1;
            gameSoundStopping1 = false;
        }
        else if(channel == 2)
        {
            ads2.Stop();
            ads2.clip = null;
            ads2.volume = 1;
            gameSoundStopping2 = false;
        }
    }
}
