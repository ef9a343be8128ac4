/*
 * Runs a Unity UI scene in which the player drags medical tools from trays, fills or empties a
 * syringe by dragging its handle, and moves through a procedure gated by one-shot flags on
 * StaticVariables. For tray drags, BeginDrag hides the tray image and moves a separate copy under
 * the pointer. On release, EndDrag tweens the copy back, and DisableImage then ButtonViberation
 * restore and bounce the tray. Step handlers run only while their static flag is set and clear it;
 * several also set a later step's flag and retarget the shared HandHint tween. Scene changes go
 * through a CallGamePlay method, which records a number and plays the fade, and LoadScene, which
 * maps that number to a scene name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TouchTools : MonoBehaviour {

	/// <summary>
	/// The object being dragged right now. Whenever it is set, BeginDrag ignores every other drag,
	/// so only one tool moves at a time. The EndDrag of dragImage, the image whose drag set it,
	/// clears it.
	/// </summary>
	private GameObject imageToMove;
	/// <summary>
	/// The RectTransform whose BeginDrag call set imageToMove. EndDrag acts only when called with
	/// this same object, and clears it together with imageToMove.
	/// </summary>
	private RectTransform dragImage;
	/// <summary>
	/// Shown by BloodParticleScene and hidden again by BackButtonTestingScene.
	/// </summary>
	public GameObject BloodParticleTesting;
	/// <summary>
	/// Click-sound player found on the "SoundEffects" object in Start. Every audioClipSound call in
	/// this class passes (0, 0).
	/// </summary>
	private SoundEffectPlay MSState;

	public GameObject FadeObj;
	public GameObject Tool1;
	/// <summary>
	/// Syringe group that BeginDrag activates when InjectionTray is dragged. Both fill methods
	/// move, rotate and untag it when a fill phase completes.
	/// </summary>
	public GameObject movingInjectionGp1;

	/// <summary>
	/// Pointer position from the previous fill-drag event, shared by both fill methods. It starts
	/// at (0,0), so on the first call any pointer above the bottom edge counts as moving up.
	/// </summary>
	private Vector2 lastTouchPosition;

	/// <summary>
	/// True when no button bounce is running. ButtonViberation clears it and ButtonTweenDestroy
	/// sets it again, so only one bounce runs at a time across all objects.
	/// </summary>
	private bool tweenDestroy = true;
	/// <summary>
	/// True while the settings menu is closed, so the next settingBtnClick slides the Home and
	/// Sound buttons in.
	/// </summary>
	private bool settingClick = true;

	/// <summary>
	/// Scene choice that LoadScene reads. It stays 0 until a CallGamePlay method sets it, and
	/// LoadScene does nothing for 0.
	/// </summary>
	private int GamePlayNo;

	void Start () {
	
		// Plays the fade object's animation as the scene opens.
		FadeObj.GetComponent<EasyTween>().OpenCloseObjectAnimation ();

		MSState = GameObject.Find ("SoundEffects").GetComponent<SoundEffectPlay> ();

		// Pulses Tool1 between scale 1 and 1.2 every 0.4 s with no end. The loop runs until
		// iTween.Stop is called on that object, as BeginDrag does for the tray being dragged.
		iTween.ScaleTo (Tool1, iTween.Hash ("time",0.4f,"scale",Vector3.one * 1.2f,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));

		// Music value 0 means on and 1 means off. Any other stored value leaves the button sprite
		// unchanged.
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			
			GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite> ("UI/sound_on");
		}
		else if(PlayerPrefs.GetInt("Music") == 1)
		{
			GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite> ("UI/sound_off");
		}

		// Sets the character to hand frame 1 of the selected character, the same frame
		// ReverseHandAnimation returns to.
		if(GameObject.Find("Character")){
			GameObject.Find ("Character").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 1);
		}
	
	}

	void Update () {
	
	}

	public void BloodParticleScene()
	{
		BloodParticleTesting.SetActive (true);
	}

	public void BackButtonTestingScene()
	{
		// Click sound. Then the blood particles are hidden and the popup's scale tween is enabled.
		MSState.audioClipSound (0, 0);

		BloodParticleTesting.SetActive (false);
		GameObject.Find ("Popup").GetComponent<TweenScale> ().enabled = true;

	}

	#region draggingEvent

	/// <summary>
	/// Starts a drag. For most trays it hides the tray image and drags a separately named "moving"
	/// copy found by name. A few objects are dragged directly. A tray tagged "NotMove" cannot be
	/// dragged, and a name with no branch leaves imageToMove null, so EndDrag will ignore that
	/// drag.
	/// </summary>
	public void BeginDrag(RectTransform image)
	{

		// iTween.Stop ends any ping-pong pulse on the tray, such as the one NextToolAnimate
		// starts, before its image is hidden.
		if(image.name == "BeltTray"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingBelt1");

			// The tray image and its moving copy are swapped here. DisableImage swaps them back
			// after the return tween.
			image.GetComponent<Image>().enabled = false;

			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "CottonTray"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingCotton");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "CottonTray2"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingCotton2");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "SyrengeTray"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingSyrenge");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "BloodBottleTray"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingBloodBottle");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "TrayOxygenMask"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingOxygenMask");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "TrayBloodPressure"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingBpTool");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "TrayThermometer"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingThermometer");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "TraySthetoscope"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = GameObject.Find("movingSthethCable");
			image.GetComponent<Image>().enabled = false;
			imageToMove.GetComponent<Image>().enabled = true;
		}
		else if(image.name == "movingInjection" && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			// These objects already sit in the scene, so they move themselves rather than a copy.
			imageToMove = image.gameObject;

		}
		else if(image.name == "glass" && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = image.gameObject;
		}
		else if(image.name == "InjectionTray"  && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			// The whole syringe group is activated and dragged, instead of enabling a single
			// image.
			imageToMove = movingInjectionGp1;
			image.GetComponent<Image>().enabled = false;
			movingInjectionGp1.SetActive(true);



		}else if(image.name == "movingInjection2" && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			iTween.Stop (image.gameObject);
			imageToMove = image.gameObject;
		}else if(image.name == "movingBloodBottle" && image.gameObject.tag != "NotMove" && !imageToMove)
		{
			// No iTween.Stop is done here, so a tween already running on the bottle is not
			// cancelled by picking it up.
			imageToMove = image.gameObject;
		}

		// The image that started the drag is recorded only once per drag, so a second finger
		// cannot take over the release.
		if(imageToMove && !dragImage)
			dragImage = image;
	}

	/// <summary>
	/// Moves the dragged object to the pointer. It reads Input.mousePosition rather than the
	/// event's position and converts it with ScreenToWorldPoint at depth 10, meaning 10 units in
	/// front of the main camera.
	/// </summary>
	public void Drag(RectTransform image)
	{
		// The "NotMove" check applies to the image passed in, while the object moved is always
		// imageToMove.
		if(image.tag != "NotMove" && imageToMove)
			imageToMove.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
	}

	/// <summary>
	/// Ends a drag by tweening the dragged object to a fixed local position over 0.25 s. For most
	/// names it then schedules DisableImage. The two fields are cleared at the end even when no
	/// branch matched the name.
	/// </summary>
	public void EndDrag(RectTransform image)
	{
		// Another finger's drag, which BeginDrag ignored, leaves the current one alone.
		if(image != dragImage)
			return;

		if(image.name == "BeltTray" && image.tag != "NotMove" && imageToMove)
		{
			// Positions are local ("islocal"), so they are relative to the object's parent and not
			// screen pixels.
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(-235,-500,0),"time",0.25,"islocal",true));

			// DisableImage waits 0.26 s, just past this 0.25 s tween, so the swap back to the tray
			// happens after the copy has landed.
			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}
		else if(image.name == "CottonTray" && image.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(-20,-489,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}
		else if(image.name == "CottonTray2" && image.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(-20,-489,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}
		else if(image.name == "SyrengeTray" && image.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(157,-509,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}
		else if(image.name == "BloodBottleTray" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(235,-489,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}
		else if(image.name == "TrayOxygenMask" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(-212,-468,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}
		else if(image.name == "TrayBloodPressure" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(-91,-537,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}else if(image.name == "TrayThermometer" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(-13,-468,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}else if(image.name == "TraySthetoscope" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(207,-455,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}else if(image.name == "movingInjection" && image.gameObject.tag != "NotMove" && imageToMove)
		{

			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(99,10,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}else if(image.name == "glass" && image.gameObject.tag != "NotMove" && imageToMove)
		{

			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(-132,28,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}else if(image.name == "InjectionTray" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(241,33,0),"time",0.25,"islocal",true));

			StartCoroutine ("DisableImage", imageToMove.gameObject);
		}
		else if(image.name == "movingInjection2" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			// The syringe returns without DisableImage here, so it stays visible after release.
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(241,33,0),"time",0.25,"islocal",true));

		}else if(image.name == "movingBloodBottle" && image.gameObject.tag != "NotMove" && imageToMove)
		{
			// Back to where it was filled, beside the arm. No DisableImage: its tray stays locked,
			// and the filled bottle still has to go into the bag.
			iTween.MoveTo(imageToMove, iTween.Hash("position",new Vector3(92,-282,0),"time",0.25,"islocal",true));
		}

		// Clearing both fields lets the next BeginDrag start a new drag.
		imageToMove = null;
		dragImage = null;
	}

	/// <summary>
	/// Runs after a return tween. For a tray copy it hides the copy, shows the tray again and
	/// bounces the tray. For movingInjection and glass it bounces the object itself. An object
	/// whose name matches no branch is only printed.
	/// </summary>
	IEnumerator DisableImage(GameObject obj)
	{
		// 0.26 s is a little longer than the 0.25 s return tweens in EndDrag.
		yield return new WaitForSeconds (0.26f);
		print (obj.name);

		if(obj.name == "movingBelt1")
		{
			// The tray is found by name each time, so renaming a tray in the scene breaks both
			// this lookup and the BeginDrag branch.
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("BeltTray").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("BeltTray").gameObject);
		}
		else if(obj.name == "movingCotton")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("CottonTray").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("CottonTray").gameObject);
		}
		else if(obj.name == "movingCotton2")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("CottonTray2").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("CottonTray2").gameObject);
		}
		else if(obj.name == "movingSyrenge")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("SyrengeTray").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("SyrengeTray").gameObject);
		}
		else if(obj.name == "movingBloodBottle")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("BloodBottleTray").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("BloodBottleTray").gameObject);
		}
		else if(obj.name == "movingOxygenMask")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("TrayOxygenMask").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("TrayOxygenMask").gameObject);
		}
		else if(obj.name == "movingBpTool")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("TrayBloodPressure").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("TrayBloodPressure").gameObject);
		}
		else if(obj.name == "movingThermometer")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("TrayThermometer").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("TrayThermometer").gameObject);
		}
		else if(obj.name == "movingSthethCable")
		{
			obj.GetComponent<Image>().enabled = false;
			GameObject.Find("TraySthetoscope").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("TraySthetoscope").gameObject);
		}else if(obj.name == "movingInjection")
		{
			StartCoroutine ("ButtonViberation", obj.gameObject);
		}else if(obj.name == "glass")
		{
			StartCoroutine ("ButtonViberation", obj.gameObject);
		}else if(obj.name == "movingInjection2")
		{
			// The injection copy is deactivated rather than having its image hidden, matching how
			// BeginDrag activated the group for InjectionTray.
			obj.SetActive(false);
			GameObject.Find("InjectionTray").GetComponent<Image>().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find("InjectionTray").gameObject);
		}

	}

	/// <summary>
	/// Bounces an object once: scale 1 to 1.2 over 0.1 s, then back over 0.1 s, then the added
	/// tween is removed. If another bounce is still running when the 0.02 s wait ends, this request
	/// is dropped.
	/// </summary>
	IEnumerator ButtonViberation(GameObject obj)
	{
		yield return new WaitForSeconds (0.02f);

		if(tweenDestroy)
		{
			tweenDestroy = false;
			// A new TweenScale is added for each bounce. ButtonTweenDestroy removes it, so the
			// next bounce adds a fresh one.
			obj.gameObject.AddComponent<TweenScale>();
			obj.GetComponent<TweenScale>().from = new Vector2(1f,1f);
			obj.GetComponent<TweenScale>().to = new Vector2 (1.2f,1.2f);
			obj.GetComponent<TweenScale>().duration = 0.1f;
			obj.GetComponent<TweenScale>().enabled = true;

			yield return new WaitForSeconds (0.1f);
			// PlayReverse starts once the forward tween has had its 0.1 s, so the object shrinks
			// back to 1.
			obj.GetComponent<TweenScale>().PlayReverse();
			StartCoroutine ("ButtonTweenDestroy", obj.gameObject);
		}
	}

	/// <summary>
	/// Waits out the 0.1 s reverse tween, removes the added TweenScale, and reopens the gate for
	/// the next bounce.
	/// </summary>
	IEnumerator ButtonTweenDestroy(GameObject gobject)
	{
		yield return new WaitForSeconds (0.1f);
		Destroy(gobject.GetComponent<TweenScale>());
		tweenDestroy = true;
	}

	/// <summary>
	/// Drag handler for the syringe handle, with two phases chosen by static flags. While
	/// injHandleBool is set, upward pointer motion draws fluid in. While BloodTestBool is set,
	/// downward motion pushes the handle back and fills the blood image. Each step moves the handle
	/// by 1.25 local units.
	/// </summary>
	public void injectionFillingDrag(RectTransform image)
	{
		if(StaticVariables.injHandleBool)
		{
			// The limit is checked before the step, so the handle can stop up to 1.25 past it. For
			// example, a handle at y 0 needs 47 upward steps: after 46 it is at -57.5, still above
			// -58, and the 47th takes it to -58.75. The fluid y scale then has grown by 0.47.
			if (image.transform.localPosition.y > -58) {
				// Only motion since the previous event counts, so holding still or moving the
				// other way does not advance the fill.
				if (Input.mousePosition.y > lastTouchPosition.y) {
					image.transform.localPosition = new Vector2 (image.transform.localPosition.x, image.transform.localPosition.y - 1.25f);

					GameObject.Find ("injectionFluid").transform.localScale 
						= new Vector3 (GameObject.Find ("injectionFluid").transform.localScale.x, GameObject.Find ("injectionFluid").transform.localScale.y + 0.01f, 0f);

					// The sound is started only if it is not already playing, so frequent drag
					// events do not restart it.
					if(!GameObject.Find("InjectionSound").GetComponent<AudioSource>().isPlaying)
					{
						GameObject.Find("InjectionSound").GetComponent<AudioSource>().Play();
					}
					// Phase 1 completes here. The syringe group leaves upward after 0.5 s, the
					// flag is cleared so this branch stops, and the hint is pointed at the next
					// target.
					if(image.transform.localPosition.y <= -58)
					{
						iTween.MoveTo(movingInjectionGp1.gameObject,iTween.Hash("delay",0.5f,"time",0.5f,"y",560,"easeType",iTween.EaseType.linear,"islocal",true));


						StaticVariables.injHandleBool = false;

						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from 
							= new Vector3 (-210f, 663f, 0f);
						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to 
							= new Vector3 (-225f, 38f, 0f);
						movingInjectionGp1.transform.SetSiblingIndex(3);

						// Clearing the "NotMove" tag lets BeginDrag and Drag pick up the syringe
						// group again.
						movingInjectionGp1.tag = "Untagged";
						// The glass collider is turned on only now, so the glass cannot react
						// before the syringe is filled.
						GameObject.Find("glass").GetComponent<BoxCollider2D>().enabled = true;
					}
				}
			}
		}

		// Phase 2 is checked in the same call as phase 1. If both flags were set, one event could
		// move the handle down and then up again.
		if(StaticVariables.BloodTestBool)
		{
			// Starting from -58, the handle needs 97 steps to pass 63: -58 + 96 × 1.25 = 62, still
			// under 63. Fluid and blood scales each change by 0.97 over those steps.
			if (image.transform.localPosition.y < 63) {
				if (Input.mousePosition.y < lastTouchPosition.y) {
					image.transform.localPosition = new Vector2 (image.transform.localPosition.x, image.transform.localPosition.y + 1.25f);

					GameObject.Find ("injectionFluid").transform.localScale 
						= new Vector3 (GameObject.Find ("injectionFluid").transform.localScale.x, GameObject.Find ("injectionFluid").transform.localScale.y - 0.01f, 0f);

					// The blood image grows on both axes by 0.01 per step, in step with the fluid
					// shrinking.
					GameObject.Find ("blood").transform.localScale 
						= new Vector2 (GameObject.Find ("blood").transform.localScale.x + 0.01f,GameObject.Find ("blood").transform.localScale.y + 0.01f);

					// When phase 2 completes, the syringe returns to (99,10) rotated to 90°, the
					// glass becomes draggable and pulses, and the hint moves toward it.
					if(image.transform.localPosition.y >= 63)
					{
						StaticVariables.BloodTestBool = false;
						iTween.MoveTo(movingInjectionGp1.gameObject,iTween.Hash("position",new Vector3(99,10,0),"time",0.5,"easeType",iTween.EaseType.linear,"islocal",true));
						iTween.RotateTo(movingInjectionGp1.gameObject,iTween.Hash("rotation",new Vector3(0,0,90),"time",0.5,"easeType",iTween.EaseType.linear));

						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from 
							= new Vector3 (-180f, 80f, 0f);
						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to 
							= new Vector3 (55f, 265f, 0f);

						GameObject.Find ("glass").tag = "Untagged";

						iTween.ScaleTo (GameObject.Find ("glass"), iTween.Hash ("time",0.4f,"scale",Vector3.one * 1.2f,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
					}
				}
			}
		}
		// Stored after both phases so the next event compares against this one.
		lastTouchPosition = Input.mousePosition;
	}

	/// <summary>
	/// Variant of the fill handler. When phase 1 completes it returns early, so phase 2 cannot run
	/// in the same event. In phase 2, upward pointer motion (not downward) pushes the handle up and
	/// empties the fluid without touching the blood image.
	/// </summary>
	public void injectionFillingDrag2(RectTransform image)
	{
		if(StaticVariables.injHandleBool)
		{
			if (image.transform.localPosition.y > -58) {
				if (Input.mousePosition.y > lastTouchPosition.y) {
					image.transform.localPosition = new Vector2 (image.transform.localPosition.x, image.transform.localPosition.y - 1.25f);

					GameObject.Find ("injectionFluid").transform.localScale 
					= new Vector3 (GameObject.Find ("injectionFluid").transform.localScale.x, GameObject.Find ("injectionFluid").transform.localScale.y + 0.01f, 0f);

					if(!GameObject.Find("InjectionSound").GetComponent<AudioSource>().isPlaying)
					{
						GameObject.Find("InjectionSound").GetComponent<AudioSource>().Play();
					}

					if(image.transform.localPosition.y <= -58)
					{
						// The group is moved under the root of its hierarchy before the
						// local-position tween, so (228,-383) is measured in the root's space.
						movingInjectionGp1.transform.SetParent( movingInjectionGp1.transform.root.transform);
						iTween.MoveTo(movingInjectionGp1.gameObject,iTween.Hash("position",new Vector3(228,-383,0),"time",0.5,"easeType",iTween.EaseType.linear,"islocal",true));
						iTween.RotateTo(movingInjectionGp1.gameObject,iTween.Hash("rotation",new Vector3(0,0,0),"time",0.5,"easeType",iTween.EaseType.linear));
						
						StaticVariables.injHandleBool = false;

						// A -1 x scale mirrors the hint hand. Phase 2's completion sets it back to
						// 1.
						GameObject.Find ("HandHint").transform.localScale 
							= new Vector2(-1f,1f);
						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from 
							= new Vector3 (139f, -279f, 0f);
						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to 
							= new Vector3 (-65f, 117f, 0f);
						movingInjectionGp1.tag = "Untagged";
						// Enables the collider that the next step of this variant relies on.
						GameObject.Find("InjectionColl").GetComponent<BoxCollider2D>().enabled = true;
					}

					// lastTouchPosition is updated before the early return so the next event still
					// measures from here.
					lastTouchPosition = Input.mousePosition;
					return;
				}
			}
		}

		if(StaticVariables.BloodTestBool)
		{
			if (image.transform.localPosition.y < 63) {
				if (Input.mousePosition.y > lastTouchPosition.y) {
					if(!GameObject.Find("InjectionSound").GetComponent<AudioSource>().isPlaying)
					{
						GameObject.Find("InjectionSound").GetComponent<AudioSource>().Play();
					}
					image.transform.localPosition = new Vector2 (image.transform.localPosition.x, image.transform.localPosition.y + 1.25f);

					GameObject.Find ("injectionFluid").transform.localScale 
					= new Vector3 (GameObject.Find ("injectionFluid").transform.localScale.x, GameObject.Find ("injectionFluid").transform.localScale.y - 0.01f, 0f);

					// Completion shows the pulsing TapHere prompt and sets VeinHide, so the next
					// HandPressFunction call takes its VeinHide branch. DisableImage then runs on
					// the syringe group after 0.26 s.
					if(image.transform.localPosition.y >= 63)
					{
						StaticVariables.BloodTestBool = false;
						
						iTween.MoveTo(movingInjectionGp1.gameObject,iTween.Hash("position",new Vector3(228,-383,0),"time",0.5,"easeType",iTween.EaseType.linear,"islocal",true));
						GameObject.Find("TapHere").GetComponent<Image>().enabled = true;

						iTween.ScaleTo (GameObject.Find ("TapHere"), iTween.Hash ("time",0.2f,"scale",Vector3.one * 1.2f,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));

						StaticVariables.VeinHide = true;

						GameObject.Find ("HandHint").transform.localScale 
							= new Vector2(1f,1f);
						GameObject.Find("HandHint").GetComponent<Image>().enabled = false;
						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from 
							= new Vector3 (200f, 326f, 0f);

						GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to 
							= new Vector3 (142f, 326f, 0f);

						StartCoroutine ("DisableImage", movingInjectionGp1.gameObject);
					}
				}
			}
		}
		lastTouchPosition = Input.mousePosition;
	}

	/// <summary>
	/// One-shot step, because beltStretchEnable is cleared at once. It slides the second belt image
	/// in, hides and retargets the hint with a 1 s tween, and sets handPress so HandPressFunction's
	/// first branch runs on the next tap.
	/// </summary>
	public void beltStretchFunction(RectTransform image)
	{
		if(StaticVariables.beltStretchEnable)
		{
			StaticVariables.beltStretchEnable = false;
			GameObject.Find("movingBelt2").GetComponent<Image>().enabled = true;
			GameObject.Find("movingBelt2").GetComponent<TweenPosition>().PlayForward();
			GameObject.Find("HandHint").GetComponent<Image>().enabled = false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from 
				= new Vector3 (50, -423, 0f);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to 
				= new Vector3 (115,144, 0f);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().duration 
				= 1f;

			GameObject.Find("TapHere").GetComponent<Image>().enabled = true;

			iTween.ScaleTo (GameObject.Find ("TapHere"), iTween.Hash ("time",0.2f,"scale",Vector3.one * 1.2f,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));

			StaticVariables.handPress = true;
		}
	}

	/// <summary>
	/// One-shot step that becomes available once HandPressFunction's VeinHide branch sets
	/// beltShrinkEnable. It plays the belt's slide in reverse and moves on to the next scene 1.5 s
	/// later.
	/// </summary>
	public void beltShrinkFunction(RectTransform image)
	{
		if(StaticVariables.beltShrinkEnable)
		{
			StaticVariables.beltShrinkEnable = false;

			GameObject.Find("HandHint").GetComponent<Image>().enabled = false;

			image.gameObject.GetComponent<TweenPosition>().PlayReverse();

			StartCoroutine ("NextGamePlay");
		}
	}

	/// <summary>
	/// Picks the next scene by which tray exists in this scene: SyrengeTray leads to CallGamePlay3,
	/// otherwise MedicineTray leads to CallGamePlay5. If neither exists, nothing happens.
	/// </summary>
	IEnumerator NextGamePlay()
	{
		yield return new WaitForSeconds (1.5f);

		if(GameObject.Find("SyrengeTray"))
		{
			CallGamePlay3();
		}else if(GameObject.Find("MedicineTray"))
		{
			CallGamePlay5 ();

		}
		
	}
	#endregion

	#region MainTools

	/// <summary>
	/// Tap handler for two steps. handPress is checked first: the hand closes and the veins fade
	/// in. Otherwise, if VeinHide is set, the veins and cotton fade out, the hand opens, and the
	/// belt shrink step is enabled. With neither flag set, the tap only prints.
	/// </summary>
	public void HandPressFunction(RectTransform image)
	{
		print ("Press");
		if(StaticVariables.handPress)
		{
			StaticVariables.handPress = false;
			iTween.Stop(GameObject.Find("TapHere"));
			GameObject.Find("TapHere").GetComponent<Image>().enabled = false;
			StartCoroutine ("HandPressAnimation", GameObject.Find("Character").gameObject);
			// Alpha is set to 0 instantly before the image is enabled, so the 2 s fade really
			// starts from invisible instead of popping in at full alpha.
			GameObject.Find ("Veins").GetComponent<Image> ().CrossFadeAlpha (0, 0, true);
			GameObject.Find ("Veins").GetComponent<Image> ().enabled = true;
			GameObject.Find ("Veins").GetComponent<Image> ().CrossFadeAlpha (1, 2f, true);
		}else if(StaticVariables.VeinHide)
		{
			StaticVariables.VeinHide = false;
			GameObject.Find ("TapHere").GetComponent<Image> ().enabled = false;
			GameObject.Find ("Veins").GetComponent<Image> ().CrossFadeAlpha (0f, 2f, true);
			GameObject.Find ("CottonMedicine").GetComponent<Image> ().CrossFadeAlpha (0f, 2f, true);

			StartCoroutine ("ReverseHandAnimation", GameObject.Find("Character").gameObject);

			GameObject.Find ("HandHint").GetComponent<Image> ().enabled = true;
			// This is the flag beltShrinkFunction waits for.
			StaticVariables.beltShrinkEnable = true;
		}


	}
	
	/// <summary>
	/// Plays hand frames 2 to 5 at 0.5, 0.7, 0.9 and 1.1 s, then shows the hint and readies the
	/// first cotton tray found.
	/// </summary>
	IEnumerator HandPressAnimation(GameObject obj)
	{

			yield return new WaitForSeconds (0.5f);
			obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 2);

			yield return new WaitForSeconds (0.2f);
			obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 3);

			yield return new WaitForSeconds (0.2f);
			obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 4);

			yield return new WaitForSeconds (0.2f);
			obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 5);

			GameObject.Find("HandHint").GetComponent<Image>().enabled = true;

			// CottonTray is chosen when both exist; CottonTray2 is used only when CottonTray is
			// absent.
			if(GameObject.Find ("CottonTray")){
				GameObject.Find ("CottonTray").tag = "Untagged";
				StartCoroutine("NextToolAnimate",GameObject.Find ("CottonTray").gameObject);
			}
			else if(GameObject.Find("CottonTray2")){
				GameObject.Find ("CottonTray2").tag = "Untagged";
				StartCoroutine("NextToolAnimate",GameObject.Find ("CottonTray2").gameObject);
			}
	}

	/// <summary>
	/// Plays the same frames backwards (4, 3, 2, 1) with the same timing, ending on the frame Start
	/// sets.
	/// </summary>
	IEnumerator ReverseHandAnimation(GameObject obj)
	{

		yield return new WaitForSeconds (0.5f);
		obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 4);

		yield return new WaitForSeconds (0.2f);
		obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 3);

		yield return new WaitForSeconds (0.2f);
		obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 2);

		yield return new WaitForSeconds (0.2f);
		obj.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_2/char_"+StaticVariables.CharacterSelect + "_hand/" + 1);

	}

	/// <summary>
	/// One-shot step. It shows the TapHere prompt, sets VeinHide for HandPressFunction, and moves
	/// the syringe out.
	/// </summary>
	public void SyrengeMoveOut(RectTransform image)
	{
		if(StaticVariables.SyrengeMoveOut)
		{
			StaticVariables.SyrengeMoveOut = false;

			GameObject.Find("TapHere").GetComponent<Image>().enabled = true;
			
			iTween.ScaleTo (GameObject.Find ("TapHere"), iTween.Hash ("time",0.2f,"scale",Vector3.one * 1.2f,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
			StaticVariables.VeinHide = true;

			// The second tween has a 0.5 s delay equal to this tween's time, so the syringe first
			// drops to y -100 and then slides out to x -500.
			iTween.MoveTo(GameObject.Find("movingSyrenge").gameObject,iTween.Hash("time",0.5f,"y",-100,"easeType",iTween.EaseType.linear,"islocal",true));
			iTween.MoveTo(GameObject.Find("movingSyrenge"),iTween.Hash("delay",0.5f,"time",0.5f,"x",-500,"easeType",iTween.EaseType.linear,"islocal",true));

			GameObject.Find("HandHint").GetComponent<Image>().enabled = false;

			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from 
				= new Vector3 (200f, 326f, 0f);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to 
				= new Vector3 (142f, 326f, 0f);
		}
	}
	/// <summary>
	/// Makes a tray the next tool: it pulses between scale 1 and 1.2 every 0.2 s until BeginDrag
	/// stops it, and after 0.5 s it is untagged and set to opaque white.
	/// </summary>
	IEnumerator NextToolAnimate(GameObject obj)
	{
		yield return new WaitForSeconds (0f);
		iTween.ScaleTo (obj, iTween.Hash ("time",0.2f,"scale",Vector3.one * 1.2f,"looptype",iTween.LoopType.pingPong));
		yield return new WaitForSeconds (0.5f);
		// The tag is cleared again here, even though HandPressAnimation already cleared it before
		// starting this coroutine.
		obj.tag = "Untagged";
		obj.GetComponent<Image>().color = new Color32(255,255,255,255);

	}
	#endregion
	#region LoadScene
	/// <summary>
	/// Each CallGamePlay method stores the target for LoadScene, then activates and plays the fade
	/// object.
	/// </summary>
	public void CallGamePlay2()
	{
		GamePlayNo = 2;
		FadeObj.SetActive (true);
		FadeObj.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}
	public void CallGamePlay3()
	{
		GamePlayNo = 3;
		FadeObj.SetActive (true);
		FadeObj.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}
	public void CallGamePlay4()
	{

		// Only this variant plays the click sound.
		MSState.audioClipSound (0, 0);

		GamePlayNo = 4;
		FadeObj.SetActive (true);
		FadeObj.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}
	public void CallGamePlay5()
	{
		GamePlayNo = 5;
		FadeObj.SetActive (true);
		FadeObj.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}
	#endregion

	/// <summary>
	/// Toggles music. A stored 0 (on) pauses the music and stores 1. Any other value resumes it and
	/// stores 0, so an unexpected value is treated as off.
	/// </summary>
	public void musicButton(RectTransform image)
	{
		MSState.audioClipSound (0, 0);

		print ("Music");
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Pause();
			GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite> ("UI/sound_off");
			PlayerPrefs.SetInt("Music",1);
		}
		else
		{
			GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Play();
			GameObject.Find("SoundButton").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite> ("UI/sound_on");
			PlayerPrefs.SetInt("Music",0);
		}
	}

	/// <summary>
	/// Slides the Home and Sound buttons in or out, adding a fresh TweenPosition to each. The
	/// settings button stays non-interactable until settigAnimFinish runs, so a second click cannot
	/// start while the slide is running.
	/// </summary>
	public void settingBtnClick()
	{
		MSState.audioClipSound (0, 0);
		GameObject.Find ("SettingButton").GetComponent<Button> ().interactable = false;

		if(settingClick)
		{
			settingClick = false;
			GameObject.Find("HomeButton").AddComponent<TweenPosition>();
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().from = new Vector2(260,400);
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().to = new Vector2(260,270);
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().duration = 0.2f;
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().enabled = true;

			GameObject.Find("SoundButton").AddComponent<TweenPosition>();
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().from = new Vector2(260,400);
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().to = new Vector2(260,140);
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().duration = 0.2f;
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().delay = 0.4f;
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().enabled = true;
			// Sliding in, the Sound tween ends last (0.4 s delay + 0.2 s), so the finish callback
			// is attached to it.
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
		}
		else
		{
			settingClick = true;
			GameObject.Find("HomeButton").AddComponent<TweenPosition>();
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().from = new Vector2(260,270);
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().to = new Vector2(260,400);
			// Sliding out, the order is reversed: Sound leaves after 0.2 s and Home finishes last
			// at 0.6 s, so the callback is attached to Home.
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().duration = 0.2f;
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().delay = 0.4f;
			GameObject.Find("HomeButton").GetComponent<TweenPosition>().enabled = true;

			GameObject.Find("SoundButton").AddComponent<TweenPosition>();
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().from = new Vector2(260, 140);
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().to = new Vector2(260,400);
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().duration = 0.2f;
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().delay = 0.2f;
			GameObject.Find("SoundButton").GetComponent<TweenPosition>().enabled = true;
		}
	}

	/// <summary>
	/// Re-enables the settings button and removes the TweenPosition components found on both
	/// buttons.
	/// </summary>
	public void settigAnimFinish()
	{
		GameObject.Find ("SettingButton").GetComponent<Button> ().interactable = true;

		Destroy(GameObject.Find("HomeButton").GetComponent<TweenPosition>());
		Destroy(GameObject.Find("SoundButton").GetComponent<TweenPosition>());
	}

	/// <summary>
	/// Static progress is reset before leaving, so the selection scene starts with fresh flags.
	/// </summary>
	public void HomeButton()
	{
		MSState.audioClipSound (0, 0);
		StaticVariables.resetAllVariables ();
		Application.LoadLevel("SelectionScene");
	}
	/// <summary>
	/// Loads the scene stored by the last CallGamePlay call. Number 5 loads "FinalScreen", and any
	/// number outside 2 to 5 loads nothing.
	/// </summary>
	public void LoadScene()
	{
		print ("No:" + GamePlayNo);

		if(GamePlayNo == 2)
		{
			Application.LoadLevel("GamePlay2");
		}
		else if(GamePlayNo == 3)
		{
			Application.LoadLevel("GamePlay3");
		}
		else if(GamePlayNo == 4)
		{
			Application.LoadLevel("GamePlay4");
		}
		else if(GamePlayNo == 5)
		{
			Application.LoadLevel("FinalScreen");
		}
	}

}
