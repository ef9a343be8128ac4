// Replacement of the EasyTween asset's open/close animation, written from the game's calls: each call
// activates the object and plays its fade; calls alternate between hiding (ends by deactivating the
// object) and showing (ends by calling what the scene gave it in onShown).
using System;
using UnityEngine;
using UnityEngine.UI;

public class EasyTween : MonoBehaviour
{
    public float duration = 0.5f;
    public Action onShown;
    bool shown = true, playing;
    float left;

    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(true);
        shown = !shown;
        playing = true;
        left = duration;
    }

    void Update()
    {
        if (!playing) return;
        left -= Time.deltaTime;
        GetComponent<Image>()?.CrossFadeAlpha(shown ? 1 - Math.Max(left, 0) / duration : Math.Max(left, 0) / duration, 0, true);
        if (left > 1e-4f) return;
        playing = false;
        if (!shown) gameObject.SetActive(false);
        else onShown?.Invoke();
    }
}
