/*
 * Plays one of eleven assigned clips by index through this object's audio source, optionally after
 * a delay. audioClipSound starts a coroutine that waits, stores the index in the shared number
 * field and calls audioplaysound, which maps 0 to 10 onto the clip fields; any other index plays
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class SoundEffectPlay : MonoBehaviour
{

    public AudioClip buttonSound, oxygen_mask, temperature, Heart_Beat, Belt_place, Rub_Sound, Pain, Blood_fill, injection_bottle, blood_pressure, congrates_Effect;
    /// <summary>
    /// Last index set by playAfterDelay and read by audioplaysound, so calling audioplaysound
    /// directly replays the last index, 0 before any call.
    /// </summary>
    int number;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void audioClipSound(int no, float delay)
    {
        // Each call waits with its own number, so a second call before the delay runs doesn't
        // replace the first sound.
        StartCoroutine(playAfterDelay(no, delay));
    }

    IEnumerator playAfterDelay(int no, float delay)
    {
        yield return new WaitForSeconds(delay);
        number = no;
        audioplaysound();
    }


    public void audioplaysound()
    {
        if (number == 0)
        {
            // PlayOneShot lets clips overlap instead of cutting off one already playing.
            audio.PlayOneShot(buttonSound);
        }
        else if(number == 1)
        {
            audio.PlayOneShot(oxygen_mask);
        }
        else if (number == 2)
        {
            audio.PlayOneShot(temperature);
        }
        else if (number == 3)
        {
            audio.PlayOneShot(Heart_Beat);
        }
        else if (number == 4)
        {
            audio.PlayOneShot(Belt_place);
        }
        else if (number == 5)
        {
            audio.PlayOneShot(Rub_Sound);
        }
        else if (number == 6)
        {
            audio.PlayOneShot(Pain);
        }
        else if (number == 7)
        {
            audio.PlayOneShot(Blood_fill);
        }
        else if (number == 8)
        {
            audio.PlayOneShot(injection_bottle);
        }
        else if (number == 9)
        {
            audio.PlayOneShot(blood_pressure);
        }
        else if (number == 10)
        {
            audio.PlayOneShot(congrates_Effect);
        }

    }

}
