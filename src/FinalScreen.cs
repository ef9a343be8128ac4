/*
 * Runs the ending screen. Start fades the screen in, loads the selected character's sprite and
 * picks the sound-button icon from the saved Music flag. After one second, Update types fullText1
 * into PopupText, while AnimRepeat replays a five-frame character animation every 2.5 seconds.
 * When GetWords reaches the end of the text, it stops the typing and the animation and starts
 * TextComplete. TextComplete closes the popup, plays sparkles and a sound, shows the
 * congratulations screen and requests an ad. The settings button slides the Home and Sound buttons
 * in or out, and stays locked until the slide finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class FinalScreen : MonoBehaviour {

    public GameObject CongratesScreen;
    public GameObject FadeObj;
    /// <summary>
    /// Found by the name "SoundEffects" in Start, so the button handlers rely on Start having run.
    /// </summary>
    SoundEffectPlay MSState;

    [SerializeField]
    private string gameID = "YOUR_UNITY_ADS_GAME_ID";

    /// <summary>
    /// Grows by 5 × deltaTime while typing; multiplied by wordsPerSecond, it gives 10 characters
    /// per second.
    /// </summary>
    float timeElapsed;

    /// <summary>
    /// Set by TextStart after the one-second delay and cleared by GetWords once the whole text is
    /// shown, which stops Update from calling it again.
    /// </summary>
    bool textAnimBool = false;

    string fullText1 = "Thank you so much for treatment.I am feeling so well now. If i feel low again, i will definitely come to your clinic.";

    float wordsPerSecond = 2f;

    /// <summary>
    /// True while the Home and Sound buttons are hidden, so the next click slides them in.
    /// </summary>
    bool settingClick = true;

    // Use this for initialization
    void Start ()
    {
        MSState = GameObject.Find("SoundEffects").GetComponent<SoundEffectPlay>();
        FadeObj.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        GameObject.Find("Character").GetComponent<Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_"+ StaticVariables.CharacterSelect+ "/sprite_1");
        // 0 means sound on and 1 means off; any other stored value leaves the icon unchanged.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/sound_on");
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/sound_off");
        }
         StartCoroutine("TextStart");

        // Each AnimationStart run lasts 1 + 0.5 + 0.3 × 3 = 2.4 s, just under the 2.5 s repeat, so
        // runs do not overlap.
        InvokeRepeating("AnimRepeat", 0.1f, 2.5f);
        
    }

    /// <summary>
    /// Awake runs before any Start, so the ad service is initialised before TextComplete can call
    /// ShowAd.
    /// </summary>
    void Awake()
    { 
        // Initialise the Unity Ads service
        Advertisement.Initialize(gameID, false);
    }
    
    public void ShowAd(string zone = "")
    {

        if (Advertisement.IsReady())
        {

            Advertisement.Show();
        }
        else
        {
            // When no Unity ad is ready, the request falls back to AlternateAdCall.
            AlternateAdCall.CallInterstitialAd("AdFail");
        }
    }

    IEnumerator TextStart()
    {
        yield return new WaitForSeconds(1f);
        textAnimBool = true;
    }

    // Update is called once per frame
    void Update ()
    {
        
            if (textAnimBool)
            {
                timeElapsed += Time.deltaTime * 5;
                GameObject.Find("PopupText").GetComponent<Text>().text = GetWords(fullText1, timeElapsed * wordsPerSecond);
            }
        
    }

    /// <summary>
    /// Counts characters, not words: it takes 1 from the budget per character and returns the first
    /// i characters once the budget reaches 0 or less. For example, 3.5 gives 2.5, 1.5, 0.5 and
    /// then -0.5 at i = 3, so three characters are returned. Only when the budget outlasts the text
    /// does the last-index branch fire, and it fires once, because clearing textAnimBool stops
    /// Update. An empty text returns "" and never starts TextComplete.
    /// </summary>
    string GetWords(string text, float wordCount)
    {
        float CountWords = wordCount;

        for (int i = 0; i < text.Length; i++)
        {
            CountWords -= 1;

            if (CountWords <= 0)
            {
                return text.Substring(0, i);
            }
            if (i == text.Length - 1)
            {
                textAnimBool = false;
                CancelInvoke("AnimRepeat");
                StartCoroutine("TextComplete");
            }
        }
        return text;
    }

    /// <summary>
    /// It waits 0.5 s, reverses the popup's scale tween, waits 2 s more, then plays the sparkles,
    /// plays sound 10, shows the congratulations screen and asks for an ad.
    /// </summary>
    IEnumerator TextComplete()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Popup").GetComponent<TweenScale>().PlayReverse();
        yield return new WaitForSeconds(2f);
        GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();

        MSState.audioClipSound(10, 0f);
        CongratesScreen.SetActive(true);
        print("Unity Call");
        ShowAd(string.Empty);
    }

    public void AnimRepeat()
    {
        StartCoroutine("AnimationStart");
    }

    /// <summary>
    /// After 1 s, it enables the anim image and steps through sprite_2 to sprite_6, pausing 0.5,
    /// 0.3, 0.3 and 0.3 s between frames. The image stays enabled on sprite_6.
    /// </summary>
    IEnumerator AnimationStart()
    {
        yield return new WaitForSeconds(1f);
        GameObject.Find("anim").GetComponent<Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_2");
        GameObject.Find("anim").GetComponent<Image>().enabled=true;

        yield return new WaitForSeconds(0.5f);
        GameObject.Find("anim").GetComponent<Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_3");

        yield return new WaitForSeconds(0.3f);
        GameObject.Find("anim").GetComponent<Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_4");

        yield return new WaitForSeconds(0.3f);
        GameObject.Find("anim").GetComponent<Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_5");

        yield return new WaitForSeconds(0.3f);
        GameObject.Find("anim").GetComponent<Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_6");
    }

    /// <summary>
    /// Flips the saved Music flag, pauses or resumes BackgroundMusic and swaps the icon to match.
    /// Unlike Start, it treats any stored value other than 0 as off.
    /// </summary>
    public void musicButton(RectTransform image)
    {
        MSState.audioClipSound(0, 0f);
        print("Music");

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Pause();
            GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite> ("UI/sound_off");
            PlayerPrefs.SetInt("Music", 1);
        }
        else
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Play();
            GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/sound_on");
            PlayerPrefs.SetInt("Music", 0);
        }
    }

    public void settingBtnClick()
    {
        MSState.audioClipSound(0, 0f);
        // The button is locked here and unlocked only by settigAnimFinish, so a click cannot start
        // a second slide mid-animation.
        GameObject.Find("SettingButton").GetComponent<Button>().interactable = false;

        if (settingClick)
        {
            settingClick = false;

            // Each click adds fresh TweenPosition components, which settigAnimFinish then destroys
            // so that the next click's GetComponent finds the new ones.
            GameObject.Find("HomeButton").AddComponent<TweenPosition>();
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().from = new Vector2(260, 400);
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().to = new Vector2(260, 270);
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().duration = 0.2f;
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().enabled = true;

            GameObject.Find("SoundButton").AddComponent<TweenPosition>();
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().from = new Vector2(260, 400);
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().to = new Vector2(260, 140);
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().duration = 0.2f;
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().delay = 0.4f;
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().enabled = true;
            // The callback goes on the Sound tween because it finishes last, at 0.4 + 0.2 = 0.6 s.
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
        else
        {
            settingClick = true;

            GameObject.Find("HomeButton").AddComponent<TweenPosition>();
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().from = new Vector2(260, 270);
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().to = new Vector2(260, 400);
            // When hiding, Home starts later (0.4 s) than Sound (0.2 s), so the callback goes on
            // Home.
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().duration = 0.2f;
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().delay = 0.4f;
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().enabled = true;

            GameObject.Find("SoundButton").AddComponent<TweenPosition>();
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().from = new Vector2(260, 140);
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().to = new Vector2(260, 400);
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().duration = 0.2f;
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().delay = 0.2f;
            GameObject.Find("SoundButton").GetComponent<TweenPosition>().enabled = true;
        }

    }

    public void settigAnimFinish()
    {
        GameObject.Find("SettingButton").GetComponent<Button>().interactable = true;
        Destroy(GameObject.Find("HomeButton").GetComponent<TweenPosition>());
        Destroy(GameObject.Find("SoundButton").GetComponent<TweenPosition>());
    }

    public void HomeButton()
    {
        MSState.audioClipSound(0, 0f);
        // Static game state is reset before SelectionScene loads.
        StaticVariables.resetAllVariables();
        Application.LoadLevel("SelectionScene");
    }
}
