/*
 * Drives the character selection screen: one of three characters, indexed 1 to 3 by
 * StaticVariables.CharacterSelect, slides into view with its name and speech popup, its request
 * text types out character by character, and a sprite sequence repeats. The arrow handlers slide
 * the current character out, step the shared index, slide the next one in and restart the typing
 * and sprite loop, locking the arrow for 1.2 seconds. Choosing a character, or buying the third,
 * pulses it and fades the screen. LoadScene shows an interstitial ad and loads the gameplay scene.
 * A settings toggle animates the home and sound buttons, and the sound button flips a saved music
 * flag.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using GSSAndroidInApp;
using System.Collections.Generic;
public class SelectionScene : MonoBehaviour,IinAppPurchaseEvents {
   
	/// <summary>
	/// Static, so one ad instance is shared by every instance of this screen and outlives scene
	/// loads; RequestInterstitial destroys the old one before replacing it.
	/// </summary>
	private static InterstitialAd interstitial;
    public GameObject CharacterBar;
    public GameObject FadeObj;

    /// <summary>
    /// Looked up in Start from the object named SoundEffects; every button handler plays index 0
    /// through it, so that object must be in the scene.
    /// </summary>
    SoundEffectPlay MSState;
    /// <summary>
    /// Typing clock in scaled units: Update adds 5 per real second, and the arrow handlers reset it
    /// to 0 so the next character's text starts from empty.
    /// </summary>
    float timeElapsed;
    string fullText1 = "Hi My name is Roy and i am not feeling well."+"Please do my blood test" + " and give me a proper treatment.";
    string fullText2 = "Hi My name is Julie and i am not feeling well."+"Please do my blood test" + " and give me a proper treatment.";
    string fullText3 = "Hi My name is Albert and i am not feeling well."+"Please do my blood test" + " and give me a proper treatment.";
    /// <summary>
    /// Multiplies timeElapsed, giving 5 × 2 = 10 characters per second, since GetWords counts
    /// characters, not words.
    /// </summary>
    float wordsPerSecond = 2f;
    /// <summary>
    /// Gates the typing in Update; cleared when the text is complete or an arrow is pressed, and
    /// set again by ButtonTouchEnable.
    /// </summary>
    bool textAnimBool = true;

    /// <summary>
    /// True while the home and sound buttons are tucked away, so the next settings click opens
    /// them.
    /// </summary>
    bool settingClick = true;
	// Use this for initialization
	void Start () {
        MSState = GameObject.Find("SoundEffects").GetComponent<SoundEffectPlay>();
        FadeObj.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        // A saved Music value of 0 means music on and 1 means off; any other value leaves the
        // button sprite as authored.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            
            GameObject.Find("SoundButton").gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("UI/sound_on");
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            
            GameObject.Find("SoundButton").gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("UI/sound_off");
        }

        // Slides the current character to x -177 and its name to y -10 after 0.7 s, then scales
        // its popup up at 1 s, the same targets the arrow handlers use for an incoming character.
        iTween.MoveTo(GameObject.Find("Character" + StaticVariables.CharacterSelect), iTween.Hash("delay", 0.7f, "time", 0.3f, "x", -177, "easeType", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(GameObject.Find("CharacterName" + StaticVariables.CharacterSelect), iTween.Hash("delay",0.7f, "time", 0.3f, "y", -10, "easeType", iTween.EaseType.linear, "islocal", true));

        iTween.ScaleTo(GameObject.Find("Popup" + StaticVariables.CharacterSelect), iTween.Hash("delay",1f,"time", 0.3f, "scale", Vector3.one));

        // A past purchase, saved by PurchaseSuccessful, hides the buy button and makes the third
        // character's name clickable.
        if (PlayerPrefs.GetInt("UnlockCharacter3") == 1)
        {
            GameObject.Find("InAppButton").SetActive(false);
            GameObject.Find("CharacterName3").GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        // The left arrow starts fully transparent; RightArrow restores its alpha once index 2 is
        // reached.
        GameObject.Find("LeftArrow").GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, (byte)0);
        
        // Starts the sprite loop after 0.1 s and repeats it every 2.5 s; one run of AnimationStart
        // takes 1 + 0.5 + 0.3 × 3 = 2.4 s, so runs don't overlap.
        InvokeRepeating("AnimRepeat", 0.1f,2.5f);
        // Requested at scene start so an ad has time to load before ShowInterstitial checks it.
        RequestInterstitial();

	}
    public void AnimRepeat() {
        StartCoroutine("AnimationStart");
        
    }
    /// <summary>
    /// Shows the current character's anim image and steps it through sprites 2 to 6 from Resources.
    /// Each step looks the object up again by the current CharacterSelect, so a change of index
    /// during a run sends the later frames to the new character.
    /// </summary>
    IEnumerator AnimationStart() {
         yield return new WaitForSeconds(1);
        GameObject.Find("anim" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_2");
        GameObject.Find("anim" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Image>().enabled = true;
        yield return new WaitForSeconds(.5f);
        GameObject.Find("anim" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_3");
        yield return new WaitForSeconds(.3f);
        GameObject.Find("anim" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_4");
        yield return new WaitForSeconds(.3f);
        GameObject.Find("anim" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_5");
        yield return new WaitForSeconds(.3f);
        GameObject.Find("anim" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Final Screen/Char_" + StaticVariables.CharacterSelect + "/sprite_6");
    }
	// Update is called once per frame
    void Update()
    {
        if (textAnimBool)
        {
            // For example, after 0.5 s timeElapsed is 2.5, GetWords is passed 5 and returns the
            // first 4 characters.
            timeElapsed += Time.deltaTime * (5);
            // Only indices 1 to 3 have text; any other value updates nothing.
            if (StaticVariables.CharacterSelect == 1)
            {
                GameObject.Find("Text" + 1).GetComponent<UnityEngine.UI.Text>().text = (GetWords(fullText1, timeElapsed * wordsPerSecond));
            }
            else if(StaticVariables.CharacterSelect == 2){
                GameObject.Find("Text" + 2).GetComponent<UnityEngine.UI.Text>().text = (GetWords(fullText2, timeElapsed * wordsPerSecond));
            }
            else if (StaticVariables.CharacterSelect == 3) { 
                GameObject.Find("Text" + 3).GetComponent<UnityEngine.UI.Text>().text = (GetWords(fullText3, timeElapsed * wordsPerSecond));
            }
            
        }
        
    }

    /// <summary>
    /// Returns a prefix of text whose length follows wordCount as a character count: the counter
    /// drops by one per character and the prefix ends at the first index where it reaches zero.
    /// With 3 it drops to 2, 1, 0 and returns 2 characters; with 3.5 it returns 3; with 1 or less
    /// it returns an empty string. If the counter outlasts the text, typing stops, the sprite loop
    /// is cancelled and the whole text is returned.
    /// </summary>
    string GetWords(string text, float wordCount)
    {
        var endIngex = wordCount;
        for (int i = 0; i < text.Length; i++)
        {
            endIngex--;
            if (endIngex <= 0)
            {
                return text.Substring(0, i);
            }
            else if (i == text.Length - 1)
            {
                textAnimBool = false;
                CancelInvoke("AnimRepeat");
            }
        }
        return text;
    }
    /// <summary>
    /// Takes a 1-based index and stores it in StaticVariables so later scenes see the choice,
    /// pulses that character with a looping 0.1 s scale to 1.1, and starts the fade after 0.8 s.
    /// </summary>
    public void CharacterSelected(int CharacterSelect)
    {
        MSState.audioClipSound(0, 0);
        StaticVariables.CharacterSelect = CharacterSelect;
        iTween.ScaleTo(GameObject.Find("Character" + StaticVariables.CharacterSelect), iTween.Hash("time", 0.1f, "scale", Vector3.one * 1.1f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
        StartCoroutine("NextScene");

    }
    /// <summary>
    /// Reactivates the fade object and replays its tween, the same EasyTween call Start uses to
    /// open the screen.
    /// </summary>
    IEnumerator NextScene()
    {
        yield return new WaitForSeconds(.8f);

        FadeObj.SetActive(true);
        FadeObj.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
    
    /// <summary>
    /// Shows the ad before loading GamePlay1; if no ad is loaded, ShowInterstitial calls
    /// AlternateAdCall instead.
    /// </summary>
    public void LoadScene()
    {
        ShowInterstitial();
        Application.LoadLevel("GamePlay1");
    }

    /// <summary>
    /// Moves the selection one step down and does nothing at index 1. The order matters: the
    /// outgoing popup, text, name and character are found by the old index, the index is
    /// decremented, and only then are the incoming ones found, so the old character leaves at 0.3 s
    /// and the new one arrives at 0.7 s with its popup at 1 s.
    /// </summary>
    public void LeftArrow(GameObject obj)
    {
        if (StaticVariables.CharacterSelect > 1)
        {
            MSState.audioClipSound(0, 0);
            // Stops the repeating sprite loop and the typing so neither runs on the outgoing
            // character; both resume after the slide.
            CancelInvoke("AnimRepeat");
            timeElapsed = 0;
            textAnimBool = false;
            iTween.ScaleTo(obj, iTween.Hash("time", 0.1f, "scale", Vector3.one * 1.2f, "looptype", iTween.LoopType.pingPong));
            // Locked until ButtonTouchEnable runs 1.2 s later, so further clicks can't step the
            // index during the slide.
            obj.GetComponent<UnityEngine.UI.Button>().interactable = false;
            

            iTween.ScaleTo(GameObject.Find("Popup" + StaticVariables.CharacterSelect), iTween.Hash("time", 0.3f, "scale", Vector3.zero));
            GameObject.Find("Text" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Text>().text = null;

            iTween.MoveTo(GameObject.Find("CharacterName" + StaticVariables.CharacterSelect), iTween.Hash("delay",0.3f,"time", 0.3f, "y", -250, "easeType", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(GameObject.Find("Character" + StaticVariables.CharacterSelect), iTween.Hash("delay",0.3f,"time", 0.3f, "x", -900, "easeType", iTween.EaseType.linear, "islocal", true));
            StaticVariables.CharacterSelect--;

            iTween.ScaleTo(GameObject.Find("Popup" + StaticVariables.CharacterSelect), iTween.Hash("delay",1f,"time", 0.3f, "scale", Vector3.one));
            

            iTween.MoveTo(GameObject.Find("CharacterName" + StaticVariables.CharacterSelect), iTween.Hash("delay", 0.7f, "time", 0.3f, "y", -10, "easeType", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(GameObject.Find("Character" + StaticVariables.CharacterSelect), iTween.Hash("delay", 0.7f, "time", 0.3f, "x", -177, "easeType", iTween.EaseType.linear, "islocal", true));

            // Restarts the sprite loop after 1.1 s, once the incoming popup has started scaling in
            // at 1 s.
            InvokeRepeating("AnimRepeat", 1.1f, 2.5f);
            StartCoroutine("ButtonTouchEnable", obj.gameObject);
            
            // Reaching 2 makes the right arrow visible again; reaching 1 hides this arrow. A
            // hidden arrow still takes clicks, but the index guard makes them do nothing.
            if (StaticVariables.CharacterSelect == 2)
            {
                GameObject.Find("RightArrow").GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, (byte)255);
            }
            else if (StaticVariables.CharacterSelect == 1)
            {
                obj.GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, (byte)0);
            }
            
        }
    }

    /// <summary>
    /// Mirror of LeftArrow for stepping up, doing nothing at index 3, with the same order of
    /// old-index lookups, increment and new-index lookups.
    /// </summary>
    public void RightArrow(GameObject obj)
    {
        if (StaticVariables.CharacterSelect < 3)
        {
            MSState.audioClipSound(0, 0);
            CancelInvoke("AnimRepeat");
            timeElapsed = 0;
            textAnimBool = false;
            iTween.ScaleTo(obj, iTween.Hash("time", 0.1f, "scale", Vector3.one * 1.2f, "looptype", iTween.LoopType.pingPong));
            obj.GetComponent<UnityEngine.UI.Button>().interactable = false;
            

            iTween.ScaleTo(GameObject.Find("Popup" + StaticVariables.CharacterSelect), iTween.Hash("time", 0.3f, "scale", Vector3.zero));
            GameObject.Find("Text" + StaticVariables.CharacterSelect).GetComponent<UnityEngine.UI.Text>().text = null;

            iTween.MoveTo(GameObject.Find("CharacterName" + StaticVariables.CharacterSelect), iTween.Hash("delay", 0.3f, "time", 0.3f, "y", -250, "easeType", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(GameObject.Find("Character" + StaticVariables.CharacterSelect), iTween.Hash("delay",0.3f,"time", 0.3f, "x", -900, "easeType", iTween.EaseType.linear, "islocal", true));
            StaticVariables.CharacterSelect++;

            iTween.ScaleTo(GameObject.Find("Popup" + StaticVariables.CharacterSelect), iTween.Hash("delay", 1f, "time", 0.3f, "scale", Vector3.one));
            
            iTween.MoveTo(GameObject.Find("CharacterName" + StaticVariables.CharacterSelect), iTween.Hash("delay", 0.7f, "time", 0.3f, "y", -10, "easeType", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(GameObject.Find("Character" + StaticVariables.CharacterSelect), iTween.Hash("delay",0.7f,"time", 0.3f, "x", -177, "easeType", iTween.EaseType.linear, "islocal", true));

            InvokeRepeating("AnimRepeat", 1.1f, 2.5f);
            StartCoroutine("ButtonTouchEnable", obj.gameObject);
            
            // Reaching 2 shows the left arrow again; reaching 3 hides this arrow.
            if (StaticVariables.CharacterSelect == 2)
            {
                GameObject.Find("LeftArrow").GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, (byte)255);
            }
            else if (StaticVariables.CharacterSelect == 3)
            {
                obj.GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, (byte)0);
            }
        }
    }

    /// <summary>
    /// Runs 1.2 s after an arrow press: stops the arrow's pulse, sets its scale back to 1 because
    /// the stopped pulse can leave it enlarged, unlocks it and lets Update type the new character's
    /// text from the reset clock.
    /// </summary>
    IEnumerator ButtonTouchEnable(GameObject obj)
    {
        yield return new WaitForSeconds(1.2f);
        iTween.Stop(obj.gameObject);
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.GetComponent<UnityEngine.UI.Button>().interactable = true;
        textAnimBool = true;
    }

    /// <summary>
    /// Toggles the saved Music flag, 0 meaning playing: pauses or plays the BackgroundMusic source
    /// and swaps the button sprite to match, the same mapping Start reads.
    /// </summary>
    public void musicButton(RectTransform image)
    {
        MSState.audioClipSound(0, 0);
        print("Music");
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Pause();
            GameObject.Find("SoundButton").gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("UI/sound_off");
            PlayerPrefs.SetInt("Music", 1);
            
        }
        else
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Play();
            GameObject.Find("SoundButton").gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("UI/sound_on");
            PlayerPrefs.SetInt("Music", 0);
        }
    }

    /// <summary>
    /// Opens or closes the home and sound buttons using TweenPosition components added on each
    /// click. Opening moves home from y 400 to 270 over 0.2 s and sound from 400 to 140 after a 0.4
    /// s delay; closing sends sound back first after 0.2 s and home after 0.4 s. The finish
    /// callback goes on whichever tween ends last, at 0.6 s, and the setting button stays locked
    /// until then.
    /// </summary>
    public void settingBtnClick()
    {
        MSState.audioClipSound(0, 0);
        GameObject.Find("SettingButton").GetComponent<UnityEngine.UI.Button>().interactable = false;


        if (settingClick)
        {
            settingClick = false;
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

            GameObject.Find("SoundButton").GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
        else
        {
            settingClick = true;
            GameObject.Find("HomeButton").AddComponent<TweenPosition>();
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().from = new Vector2(260, 270);
            GameObject.Find("HomeButton").GetComponent<TweenPosition>().to = new Vector2(260, 400);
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
        GameObject.Find("SettingButton").GetComponent<UnityEngine.UI.Button>().interactable = true;
        // Removing the added tweens means the next click's AddComponent and GetComponent work with
        // one fresh TweenPosition on each button.
        Destroy(GameObject.Find("HomeButton").GetComponent<TweenPosition>());
        Destroy(GameObject.Find("SoundButton").GetComponent<TweenPosition>());
    }

    public void backButton()
    {
        MSState.audioClipSound(0, 0);
        // Destroys three named objects before returning to MainMenu.
        Destroy(GameObject.Find("BackgroundMusic"));
        Destroy(GameObject.Find("AppTrackerAndroid"));
        Destroy(GameObject.Find("Chartboost"));
        Application.LoadLevel("MainMenu");
    }
    //-----------------------In App Purchase S--------------------------'
    public void UnlockCharacter3Function() { 
        // Starts the purchase with this object as the listener; the result comes back through
        // PurchaseSuccessful.
        MSState.audioClipSound(0, 0);
        AndroidInAppPurchases.PurchaseItem("com.syrinia.blooddraw.injectionsimulator.surgerysimulator.unlockall", this);
    }

    void clickEventFunction() { 
    }
    /// <summary>
    /// Only the unlock SKU is acted on; other SKUs are just printed. It saves UnlockCharacter3 so
    /// Start hides the buy button on later visits, enables the third character, then selects it and
    /// starts the fade as CharacterSelected does, without the click sound.
    /// </summary>
    public void PurchaseSuccessful(string SKU)
    { 
        
        print("Successfull Inapp Purchase" + SKU);

        if (SKU == "com.syrinia.blooddraw.injectionsimulator.surgerysimulator.unlockall")
        {
            PlayerPrefs.SetInt("UnlockCharacter3", 1);
            GameObject.Find("InAppButton").SetActive(false);
            GameObject.Find("CharacterName3").GetComponent<UnityEngine.UI.Button>().interactable = true;
            StaticVariables.CharacterSelect = 3;

            iTween.ScaleTo(GameObject.Find("Character" + StaticVariables.CharacterSelect), iTween.Hash("time", 0.1f, "scale", Vector3.one * 1.1f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
            StartCoroutine("NextScene");
        }
    }

    //----------------------------Admob S------------------------'
    public void RequestInterstitial()
    {
        print("ReqAdmob");
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        // The old ad is destroyed before the shared static field is replaced, so only the newest
        // request is kept.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        // Relies on RequestInterstitial having run first, as Start does, so the field is set. A
        // shown ad is followed at once by a new request so the next call has one loading;
        // otherwise the AdFail fallback runs.
        if (interstitial.IsLoaded())
        {
            print("devtest123");
            interstitial.Show();
            RequestInterstitial();

        }
        else
        {
            print("devtest");
            AlternateAdCall.CallInterstitialAd("AdFail");
        }
    }
}
