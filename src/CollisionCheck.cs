/*
 * Reacts to 2D trigger hits between a scene target and a dragged tool, choosing a branch by the
 * pair of GameObject names. Each branch snaps the tool into place, plays a clip through the
 * SoundEffectPlay looked up in Start, and moves the HandHint tween to the next target. It then
 * starts timed coroutines that play the tool's effect and return it to its tray through MoveBack.
 * MoveBack pulses the tray, highlights the next tray with NextToolAnimate and re-enables the next
 * collider, so the tools run as a fixed chain. Shared progress lives in StaticVariables and in
 * NotMove tags. Coroutines are started by string name, so renaming a method means updating every
 * matching string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CollisionCheck : MonoBehaviour {

	/// <summary>
	/// Found once in Start and used by each branch that plays a clip. A trigger that fires before
	/// Start has run would reach a null reference here.
	/// </summary>
	SoundEffectPlay MSState;
	/// <summary>
	/// Blood-pressure readout counter. It starts at 0 and grows by 2 on each bpTextAnimation tick,
	/// so it lands exactly on 120 after 60 ticks, which is about 6 seconds at 0.1 s. Nothing in
	/// this class resets it to 0.
	/// </summary>
	int BpValue;
	/// <summary>
	/// Flip-flops for the two stethoscope sprite loops. They keep their value between runs, so a
	/// later run starts from whichever frame was shown last.
	/// </summary>
	bool sthethAnim1, sthethAnim2;

	// Use this for initialization
	void Start () {

		// Looked up by name, so an active object named SoundEffects carrying a SoundEffectPlay
		// must exist when Start runs.
		MSState= GameObject.Find("SoundEffects").GetComponent<SoundEffectPlay>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Tests this object's name and the entering collider's name against each pair in turn, and the
	/// first match wins. A pair with no branch only logs. Most branches destroy or disable this
	/// object's BoxCollider2D so the same step cannot fire twice. The cotton branches are the
	/// exception: they keep firing until the swab is fully faded in.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collisionObject)
	{
		// Logs every trigger entry, including pairs that match no branch, which helps trace wrong
		// object names.
		print ("GameObj::"+this.gameObject.name + "Collisionobj:: " + collisionObject.name);

		// The iTween.Count check lets the belts join only when no iTween is running on the
		// incoming piece, so a piece still sliding cannot snap early.
		if (this.gameObject.name == "movingBelt2" && collisionObject.name =="movingBelt1" && iTween.Count(collisionObject.gameObject)<=0) {

			MSState.audioClipSound(4,0f);
			// Removing the collider stops this branch from firing again when the belts touch a
			// second time.
			Destroy (this.gameObject.GetComponent<BoxCollider2D>());

			// NotMove marks a tray as finished. NextToolAnimate sets a tray back to Untagged when
			// that tray becomes the next tool.
			GameObject.Find("BeltTray").tag = "NotMove";
			collisionObject.GetComponent<RectTransform>().anchoredPosition =new Vector2(-3f,362);
			// Shared flag for the belt-stretch step, set only after the belt piece is pinned at
			// (-3, 362).
			StaticVariables.beltStretchEnable=true;

			// Only this branch sets the hint's duration as well as its endpoints. The other
			// branches keep whatever duration was set last.
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(98f,381,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(163f,381,0);
		GameObject.Find ("HandHint").GetComponent<TweenPosition> ().duration =  1f;
		}

		else if (this.gameObject.name == "CottonMedicine" && collisionObject.name =="movingCotton") {
			MSState.audioClipSound(5,0f);
			// The image is first set to alpha 0 and only then enabled, so the first hit does not
			// flash the image at full opacity.
			if(!this.gameObject.GetComponent<Image>().enabled)
			{
				this.gameObject.GetComponent<Image>().CrossFadeAlpha(0f, 0, true);
				this.gameObject.GetComponent<Image>().enabled =true;			
			}
			StaticVariables.CottonAlpha +=0.03f;
			this.gameObject.GetComponent<Image>().CrossFadeAlpha(StaticVariables.CottonAlpha, 0f, true);
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(186f,-354,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(102f,121,0);
			// CottonAlpha goes back to 0 so the other cotton branch starts fading from zero. The
			// collider is disabled rather than destroyed, so it still exists if other code enables
			// it again.
			if(StaticVariables.CottonAlpha>=1f)
			{
				StaticVariables.CottonAlpha = 0f;
			 	this.gameObject.GetComponent<BoxCollider2D>().enabled =false;
				GameObject.Find("CottonTray").tag = "NotMove";
				StartCoroutine("MoveBack",collisionObject.gameObject);
			}
		}
		else if(this.gameObject.name == "CottonMedicine" && collisionObject.name =="movingCotton2")
		{
			MSState.audioClipSound(5,0f);
			if(!this.gameObject.GetComponent<Image>().enabled)
		  {
				this.gameObject.GetComponent<Image>().CrossFadeAlpha(0f, 0, true);
				this.gameObject.GetComponent<Image>().enabled =true;			
			} 
		StaticVariables.CottonAlpha +=0.03f;
		this.gameObject.GetComponent<Image>().CrossFadeAlpha(StaticVariables.CottonAlpha, 0f, true);
		GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
		GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(299f,-354,0);
		GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(180f,-374,0);
		if(StaticVariables.CottonAlpha>=1f)
		  {
			StaticVariables.CottonAlpha = 0f;
			 this.gameObject.GetComponent<BoxCollider2D>().enabled =false;
			GameObject.Find("CottonTray2").tag = "NotMove";							
			StartCoroutine("MoveBack",collisionObject.gameObject);
			}

		}
		else if (this.gameObject.name == "SyrengeColl" && collisionObject.name =="movingSyrenge") {

			MSState.audioClipSound(6,0f);
			GameObject.Find("SyrengeTray").tag = "NotMove";
			Destroy (this.gameObject.GetComponent<BoxCollider2D>());
			collisionObject.GetComponent<RectTransform>().anchoredPosition =new Vector2(55f,-15f);

			// The syringe rises to local y 5 after a 0.5 s delay over 1 s, so it stops at 1.5 s.
			// SyrengeAnimFinish waits 1.8 s, which is after this motion ends.
			iTween.MoveTo(collisionObject.gameObject, iTween.Hash("delay",0.5f,"time",1f, "y",5,"easeType", iTween.EaseType.linear,"islocal",true));

			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(289f,-404,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(183f,-171,0);

			StartCoroutine("SyrengeAnimFinish");
		}
		else if (this.gameObject.name == "BloodBottleColl" && collisionObject.name =="movingBloodBottle") {

			GameObject.Find("BloodBottleTray").tag = "NotMove";
			MSState.audioClipSound(7,1f);
			Destroy(this.gameObject.GetComponent<BoxCollider2D>());
			collisionObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(92f,-282f);

			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(199f,-187,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(-73f,-281,0);

			StartCoroutine("BloodBottleAnimation",collisionObject.gameObject);

		} else if (this.gameObject.name == "Medicine_bag" && collisionObject.name == "movingBloodBottle") {

			// Here the dragged bottle itself is tagged, not a tray, because the bottle is the
			// object being moved into the bag.
			collisionObject.tag = "NotMove";
			Destroy (this.gameObject.GetComponent<BoxCollider2D>());
			collisionObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-22f, -280);

			// The added tween runs from 0.3 s to 0.8 s (delay 0.3 + duration 0.5). The iTween move
			// and scale start at 0.8 s and end at 1.3 s. bottleMoveToBag waits 1.5 s, so it starts
			// after both have finished.
			collisionObject.gameObject.AddComponent<TweenPosition>();
			collisionObject.GetComponent<TweenPosition> ().from = new Vector3 (-22f, -260, 0);
			collisionObject.GetComponent<TweenPosition> ().to = new Vector3 (-160f, -192, 0);
			collisionObject.GetComponent<TweenPosition> ().duration = 0.5f;
			collisionObject.GetComponent<TweenPosition> ().delay = 0.3f;
		iTween.MoveTo(collisionObject.gameObject, iTween.Hash("delay",0.8f, "time", 0.5f, "y", -442, "easeType", iTween.EaseType.linear,"islocal",true));
			iTween.ScaleTo (collisionObject.gameObject, iTween.Hash ("delay", 0.8f, "time", 0.5f, "scale", Vector3.one * 0.7f, "easeType", iTween.EaseType.linear));
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(119,121,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(119,0,0);

			StartCoroutine ("bottleMoveToBag", collisionObject.gameObject);
		}
		else if (this.gameObject.name == "OxygenColl" && collisionObject.name =="movingOxygenMask") {
			MSState.audioClipSound(1,0f);
			GameObject.Find("TrayOxygenMask").tag = "NotMove";
			this.gameObject.GetComponent<BoxCollider2D>().enabled =false;
			collisionObject.GetComponent<RectTransform>().anchoredPosition =new Vector2(-13,115);	
		// Plays both particle systems on the first two children of OxygenParticles. Their order
		// under that object matters, because the children are found by index.
		GameObject.Find ("OxygenParticles").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("OxygenParticles").transform.GetChild (1).GetComponent<ParticleSystem> ().Play ();
	StartCoroutine("MoveBack",collisionObject.gameObject);
		GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(52f,-432,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(212f,-182,0);
		}

		//---------------------------BpCollider Section---------------//

		else if (this.gameObject.name == "BpCollider" && collisionObject.name =="movingBpTool") {
			MSState.audioClipSound(9,0f);
			Destroy(this.gameObject.GetComponent<BoxCollider2D>());
			GameObject.Find("TrayBloodPressure").tag = "NotMove";
			collisionObject.GetComponent<RectTransform>().anchoredPosition =new Vector2(30f,-262);
		InvokeRepeating ("bpTextAnimation", 0.1f, 0.1f);
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(171f,-423,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(71f,306,0);
		// Moves StarParticles to the cuff, so the Play call in MoveBack shows the stars at that
		// spot.
		GameObject.Find ("StarParticles").GetComponent<RectTransform> ().anchoredPosition = new Vector2(150f,-142f);
		}

		//--------------thermometerBar Section ---------------------//

		else if (this.gameObject.name == "TemperatueColl" && collisionObject.name =="movingThermometer") {
			MSState.audioClipSound(2,0f);
			Destroy (this.gameObject.GetComponent<BoxCollider2D>());
			GameObject.Find ("TrayThermometer").tag = "NotMove";

			collisionObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (5, 313);

			// Enables tweens already present on the thermometer parts. scaleTemperatureBar later
			// changes the bar tween's range and replays it.
			GameObject.Find ("thermometerBack").GetComponent<TweenPosition> ().enabled = true;
			GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().enabled = true;

			StartCoroutine("scaleTemperatureBar",collisionObject.gameObject);
		GameObject.Find ("StarParticles").GetComponent<RectTransform> ().anchoredPosition = new Vector2(0f,318f);
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(271f,-443,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3(131f,-123,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().duration = 0.5f;
		} 

		//-----------------stheth section-----------------------------//

		else if (this.gameObject.name == "SthethColl" && collisionObject.name =="movingSthethCable") {
			MSState.audioClipSound(3,0f);
			Destroy (this.gameObject.GetComponent<BoxCollider2D> ());
			GameObject.Find ("TraySthetoscope").tag = "NotMove";
			collisionObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (38f, -80f);
			GameObject.Find ("SthethoscopeMachine").GetComponent<TweenPosition> ().enabled =true;
			GameObject.Find ("StarParticles").GetComponent<RectTransform> ().anchoredPosition = new Vector2(66f,-68f);
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			// The hint's tween is turned off as well as its image. No path after this one turns it
			// back on, and the stethoscope ends the chain with CallGamePlay2.
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().enabled = false;
			StartCoroutine("SthethAnimation",collisionObject.gameObject);

		}

		////----------------------- Injection section ------------------//

		else if (this.gameObject.name == "StandBottle" && collisionObject.name =="injection") {
			MSState.audioClipSound(8,0f);
			collisionObject.transform.parent.gameObject.tag ="NotMove";
			Destroy (this.gameObject.GetComponent<BoxCollider2D> ());
			collisionObject.transform.parent.transform.localPosition = new Vector2 (-72f, -80);
			// New rotation (z 90 to 180) and position tweens run for 0.5 s.
			// InjectionAnimationDestroy waits exactly 0.5 s and then removes both tweens.
			collisionObject.transform.parent.gameObject.AddComponent<TweenRotation>();
			collisionObject.transform.parent.gameObject.GetComponent<TweenRotation> ().from = new Vector3 (0,0,90);
			collisionObject.transform.parent.gameObject.GetComponent<TweenRotation> ().to = new Vector3 (0,0,180);
			collisionObject.transform.parent.gameObject.GetComponent<TweenRotation> ().duration = 0.5f;
			collisionObject.transform.localPosition = new Vector3 (0, 0, 0); 
			GameObject.Find ("HandHint").GetComponent<Image>().enabled = false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3(-205f,676,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3 (-205f,745,0);
			collisionObject.transform.parent.gameObject.AddComponent<TweenPosition>();
			collisionObject.transform.parent.gameObject.GetComponent<TweenPosition> ().from = new Vector3 (42,155, 0);
			collisionObject.transform.parent.gameObject.GetComponent<TweenPosition> ().to = new Vector3 (-95,560, 0);
			collisionObject.transform.parent.gameObject.GetComponent<TweenPosition> ().duration = 0.5f;
			StartCoroutine ("InjectionAnimationDestroy", collisionObject.transform.parent.gameObject);
		}
		else if (this.gameObject.name == "glass" && collisionObject.name =="injection") {
			collisionObject.transform.parent.gameObject.tag ="NotMove";
			Destroy (this.gameObject.GetComponent<BoxCollider2D> ());
			StaticVariables.BloodTestBool = true;
			collisionObject.transform.parent.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-132, 166f);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3 (-242, 448f, 0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3 (-242, 344f, 0);
		}
		else if (this.gameObject.name == "machineGlass" && collisionObject.name =="blood") {
			MSState.audioClipSound(4,0f);
			// Both Find calls run before SetActive(false). GameObject.Find skips inactive objects,
			// so any later Find("glass") returns null.
			GameObject.Find("glass").tag ="NotMove";
			GameObject.Find ("glass").SetActive (false);
			this.gameObject.GetComponent<Image> ().enabled = true;
			// The machine glass's image is shown and pulsed. CallBloodTestingScene hands control
			// to ControllerObject one second later.
			StartCoroutine ("ButtonViberation",this.gameObject);

			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().enabled = false;

			StartCoroutine ("CallBloodTestingScene");
		}
		else if (this.gameObject.name == "MedicineTray" && collisionObject.name =="injection") {
			MSState.audioClipSound(8,0f);
			GameObject.Find("InjectionTray").tag ="NotMove";
			Destroy (this.gameObject.GetComponent<BoxCollider2D> ());
			collisionObject.transform.parent.transform.localPosition = new Vector2 (-72f, -80);
			collisionObject.transform.parent.gameObject.AddComponent<TweenRotation>();
			collisionObject.transform.parent.gameObject.GetComponent<TweenRotation> ().from = new Vector3 (0,0,90);
			collisionObject.transform.parent.gameObject.GetComponent<TweenRotation> ().to = new Vector3 (0,0,180);
			collisionObject.transform.parent.gameObject.GetComponent<TweenRotation> ().duration = 0.5f;
			collisionObject.transform.localPosition = new Vector3 (0, 0, 0);
			GameObject.Find ("HandHint").GetComponent<Image>().enabled = false;
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3 (221, -154f, 0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3 (221f, -54f, 0);
			collisionObject.transform.parent.gameObject.AddComponent<TweenPosition>();
			collisionObject.transform.parent.gameObject.GetComponent<TweenPosition> ().from = new Vector3 (42, 155, 0);
			collisionObject.transform.parent.gameObject.GetComponent<TweenPosition> ().to = new Vector3 (108, 120, 0);
			collisionObject.transform.parent.gameObject.GetComponent<TweenPosition> ().duration = 0.5f;
			StartCoroutine ("InjectionAnimationDestroy2", collisionObject.transform.parent.gameObject);
		}
		else if (this.gameObject.name == "InjectionColl" && collisionObject.name =="injection") {
			collisionObject.transform.parent.gameObject.tag ="NotMove";
			Destroy (this.gameObject.GetComponent<BoxCollider2D> ());
			StaticVariables.BloodTestBool = true;
			collisionObject.transform.parent.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (13, 64);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().from = new Vector3 (-95f,-223,0);
			GameObject.Find ("HandHint").GetComponent<TweenPosition> ().to = new Vector3 (-95f,-110,0);
		}
	}

	/// <summary>
	/// The 1 s wait lets the pulse and sound play before the next scene step. SendMessage with
	/// default options logs an error if ControllerObject has no BloodParticleScene method.
	/// </summary>
	IEnumerator CallBloodTestingScene()
	{
		yield return new WaitForSeconds (1f);
		GameObject.Find ("ControllerObject").SendMessage ("BloodParticleScene");	
	}

	/// <summary>
	/// The added tweens are destroyed first so they no longer drive the object once iTween moves
	/// it. Sibling index 1 sets its draw order among its UI siblings. injHandleBool is raised only
	/// after the 0.5 s move to y 510 has finished.
	/// </summary>
	IEnumerator InjectionAnimationDestroy(GameObject obj)
	{
		yield return new WaitForSeconds (0.5f);
		Destroy (obj.GetComponent<TweenPosition> ());
		Destroy (obj.GetComponent<TweenRotation> ());
		obj.transform.SetSiblingIndex (1);
		iTween.MoveTo(obj.gameObject, iTween.Hash("time",0.5f, "y", 510,"easeType", iTween.EaseType.linear,"islocal",true));
		yield return new WaitForSeconds (0.5f);
		StaticVariables.injHandleBool = true;
		GameObject.Find("HandHint").GetComponent<Image> ().enabled = true;
	}

	/// <summary>
	/// Same as InjectionAnimationDestroy, except sibling index 0 draws the syringe behind its
	/// siblings and it rises only to y 108.
	/// </summary>
	IEnumerator InjectionAnimationDestroy2(GameObject obj)
	{
		yield return new WaitForSeconds (0.5f);
		Destroy (obj.GetComponent<TweenPosition> ());
		Destroy (obj.GetComponent<TweenRotation> ());
		obj.transform.SetSiblingIndex (0);
		iTween.MoveTo(obj.gameObject, iTween.Hash("time",0.5f, "y", 108,"easeType", iTween.EaseType.linear,"islocal",true));
		yield return new WaitForSeconds (0.5f);
		StaticVariables.injHandleBool = true;
		GameObject.Find("HandHint").GetComponent<Image> ().enabled = true;
	}

	/// <summary>
	/// 1.8 s is 0.3 s past the end of the syringe's iTween move. The blood bottle tray is then
	/// highlighted as the next tool.
	/// </summary>
	IEnumerator SyrengeAnimFinish(){

	yield return new WaitForSeconds(1.8f);
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =true;
		StartCoroutine ("NextToolAnimate",GameObject.Find("BloodBottleTray"));
	}

	/// <summary>
	/// Swaps the syringe sprite, then steps the bottle through frames 2 to 8 at 0.3 s apart. The
	/// tool panel and bag tweens follow, and the hint returns after 4.3 s in total (0.5 + 0.5 + 6 ×
	/// 0.3 + 3 × 0.5). Resources.Load returns null for a missing path, which would leave the Image
	/// without a sprite.
	/// </summary>
	IEnumerator BloodBottleAnimation(GameObject obj){
		yield return new WaitForSeconds(0.5f);
		GameObject.Find ("movingSyrenge").GetComponent<Image> ().sprite =Resources.Load<Sprite>("Gameplay_2/syrenge2");
		yield return new WaitForSeconds(0.5f);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Gameplay_2/blood_bottle_sprite/blood_bottle_2");
		yield return new WaitForSeconds(0.3f);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Gameplay_2/blood_bottle_sprite/blood_bottle_3");
		yield return new WaitForSeconds(0.3f);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Gameplay_2/blood_bottle_sprite/blood_bottle_4");
		yield return new WaitForSeconds(0.3f);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Gameplay_2/blood_bottle_sprite/blood_bottle_5");
		yield return new WaitForSeconds(0.3f);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Gameplay_2/blood_bottle_sprite/blood_bottle_6");
		yield return new WaitForSeconds(0.3f);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Gameplay_2/blood_bottle_sprite/blood_bottle_7");
		yield return new WaitForSeconds(0.3f);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Gameplay_2/blood_bottle_sprite/blood_bottle_8");
		yield return new WaitForSeconds (0.5f);
		// Tool1 is reversed before the bag comes forward. The 0.5 s gap between them keeps the two
		// moves from overlapping.
		GameObject.Find ("Tool1").GetComponent<TweenPosition> ().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("Medicine_bag").GetComponent<TweenPosition> ().PlayForward ();
		GameObject.Find ("movingSyrenge").GetComponent<Image>().sprite =Resources.Load<Sprite>("Gameplay_2/syrenge");
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("HandHint").GetComponent<Image>().enabled = true;
		// The bottle goes back to Untagged, which lifts the NotMove tag it gets again in the
		// Medicine_bag branch.
		obj.tag = "Untagged";

	}

	IEnumerator bottleMoveToBag(GameObject obj){
		yield return new WaitForSeconds (1.5f);
		// Making the bag a child of the bottle lets the following move to local x 20 carry the bag
		// with it.
		GameObject.Find ("Medicine_bag").transform.SetParent (obj.transform);
		iTween.MoveTo(obj.gameObject, iTween.Hash("delay",0.1f, "time",0.5f, "x", 20, "easeType", iTween.EaseType.linear,"islocal",true));
		yield return new WaitForSeconds(0.5f);
		// SyrengeMoveOut is set once the 0.1 s delay and 0.5 s move have roughly elapsed.
		StaticVariables.SyrengeMoveOut = true;
			GameObject.Find("HandHint").GetComponent<Image>().enabled = true;


	}

	/// <summary>
	/// Public and driven by InvokeRepeating from the BP branch. Each call shows the text and writes
	/// the new value, so the readout counts 2, 4 … 120.
	/// </summary>
	public void bpTextAnimation(){

		BpValue+=2;
		GameObject.Find ("BPText").GetComponent<Text>().enabled =true;
			GameObject.Find ("BPText").GetComponent<Text> ().text = BpValue.ToString ();
		// Equality works because the count starts at 0 and steps by 2, so it hits 120 exactly. At
		// that point the repeat is cancelled and the tool is returned.
		if (BpValue == 120) {
			BpValue = 120;
			CancelInvoke ("bpTextAnimation");
			GameObject.Find ("BPText").GetComponent<Text> ().text = BpValue.ToString ();
			StartCoroutine("MoveBack",GameObject.Find("movingBpTool").gameObject);
		}
	}

	/// <summary>
	/// Waits 2 s and then asks ControllerObject to run CallGamePlay3 through SendMessage.
	/// </summary>
	IEnumerator CallGamePlay3(){
		yield return new WaitForSeconds(2f);
		GameObject.Find("ControllerObject").SendMessage("CallGamePlay3");
	}

	/// <summary>
	/// After 0.5 s both loops are scheduled to start 0.5 s later: the monitor blinks every 0.1 s
	/// and the heart every 0.5 s. They are cancelled 3.5 s after scheduling, so they run for about
	/// 3 s.
	/// </summary>
	IEnumerator SthethAnimation(GameObject obj)
	{
		yield return new WaitForSeconds (0.5f);	
		InvokeRepeating ("SthehAnimRepeat", 0.5f, 0.1f);
		InvokeRepeating ("HeartAnim", 0.5f, 0.5f);
		// Removes the slide-in tween so it cannot play again. A fresh TweenPosition is added below
		// to slide the machine out from x 0 to x 600.
		Destroy (GameObject.Find ("SthethoscopeMachine").GetComponent<TweenPosition>());
		yield return new WaitForSeconds (3.5f);	
		CancelInvoke ("SthehAnimRepeat");
		CancelInvoke ("HeartAnim");
		yield return new WaitForSeconds(0.5f);
			GameObject.Find ("SthethoscopeMachine").AddComponent<TweenPosition> ();
		GameObject.Find ("SthethoscopeMachine").GetComponent<TweenPosition> ().from = new Vector2 (0f, -300);
		GameObject.Find ("SthethoscopeMachine").GetComponent<TweenPosition> ().to = new Vector2 (600f, -300);
		GameObject.Find ("SthethoscopeMachine").GetComponent<TweenPosition> ().duration = 0.5f;
		GameObject.Find ("SthethoscopeMachine").GetComponent<TweenPosition> ().enabled = true;

		StartCoroutine("MoveBack",obj.gameObject);
	}
	/// <summary>
	/// Alternates the first child's sprite between two frames on each call. sthethAnim1 holds which
	/// frame comes next.
	/// </summary>
	void SthehAnimRepeat()
	{
		if (sthethAnim1 == false) {
			GameObject.Find ("SthethoscopeMachine").transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_1/statho machine/health_2");
			sthethAnim1 = true;
		} else {
			GameObject.Find ("SthethoscopeMachine").transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_1/statho machine/health_1");
			sthethAnim1 = false;
		}
	}
	/// <summary>
	/// Same alternation for the second child, using sthethAnim2.
	/// </summary>
	void HeartAnim()
	{
		if (sthethAnim2 == false) {
			GameObject.Find ("SthethoscopeMachine").transform.GetChild (1).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_1/statho machine/heart_2");
			sthethAnim2 = true;
		} else {
			GameObject.Find ("SthethoscopeMachine").transform.GetChild (1).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Gameplay_1/statho machine/heart_1");
			sthethAnim2 = false;
		}
	}
	/// <summary>
	/// The 4 s wait lets the bar tween enabled by the thermometer branch play first. The range is
	/// then reset twice to make a small dip and a return to 0.7 on the y axis.
	/// </summary>
	IEnumerator scaleTemperatureBar(GameObject obj)
	{
		yield return new WaitForSeconds (4f);
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().from = new Vector2 (1,0.7f);
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().to = new Vector2 (1,0.68f);
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().duration = 0.2f;
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().enabled = true;
		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().from = new Vector2 (1,0.66f);
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().to = new Vector2 (1,0.7f);
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().duration = 0.2f;
		GameObject.Find ("thermometerBar").GetComponent<TweenScale> ().enabled = true;
		yield return new WaitForSeconds (1.5f);
		// Reverses the thermometer backing and returns the tool 1.5 s after the last bar tween.
		GameObject.Find ("thermometerBack").GetComponent<TweenPosition>().PlayReverse();
		StartCoroutine  ("MoveBack",obj.gameObject);
	}

	/// <summary>
	/// Picks the return path by the tool's name after a 0.2 s pause. Each path moves the tool to
	/// its tray in 0.25 s, hides it, shows and pulses the tray, highlights the next tray and shows
	/// the hint. Most later paths also flash the smile and enable the next collider. The first two
	/// tests are separate ifs, but the names differ, so at most one path runs.
	/// </summary>
	IEnumerator MoveBack(GameObject obj)
	{
		yield return new WaitForSeconds(0.2f);
		if (obj.name == "movingCotton") {
			iTween.MoveTo (obj, iTween.Hash ("position", new Vector3 (-20f, -489f, 0f), "time", 0.25, "islocal", true));
			yield return new WaitForSeconds (0.25f);

			GameObject.Find ("StarParticles").GetComponent<ParticleSystem> ().Play ();
			obj.GetComponent<Image> ().enabled = false;
			GameObject.Find ("CottonTray").GetComponent<Image> ().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find ("CottonTray").gameObject);
			yield return new WaitForSeconds (0.2f);
			StartCoroutine("NextToolAnimate",GameObject.Find("SyrengeTray"));
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =true;
		}
		// Unlike the first cotton path, this one also turns MedicineTray opaque white. It then
		// moves the chain to the injection tray.
		if (obj.name == "movingCotton2") {
			iTween.MoveTo (obj, iTween.Hash ("position", new Vector3 (-20f, -489f, 0f), "time", 0.25, "islocal", true));
			yield return new WaitForSeconds (0.25f);

			GameObject.Find ("StarParticles").GetComponent<ParticleSystem> ().Play ();
			obj.GetComponent<Image> ().enabled = false;
			GameObject.Find ("CottonTray2").GetComponent<Image> ().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find ("CottonTray2").gameObject);
			yield return new WaitForSeconds (0.2f);
			GameObject.Find ("MedicineTray").GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			StartCoroutine("NextToolAnimate",GameObject.Find("InjectionTray"));
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =true;
		}

		else if (obj.name == "movingOxygenMask") {
			// The 2.5 s wait lets the oxygen particles play before the mask is returned.
			yield return new WaitForSeconds (2.5f);
			GameObject.Find ("smile").GetComponent<Image> ().enabled = true;
			GameObject.Find ("StarParticles").GetComponent<ParticleSystem> ().Play ();
			iTween.MoveTo (obj, iTween.Hash ("position", new Vector3 (-212f, -468f, 0f), "time", 0.25, "islocal", true));
			yield return new WaitForSeconds (0.25f);
			obj.GetComponent<Image> ().enabled = false;
			GameObject.Find ("TrayOxygenMask").GetComponent<Image> ().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find ("TrayOxygenMask").gameObject);
			yield return new WaitForSeconds (0.2f);
			StartCoroutine("NextToolAnimate",GameObject.Find ("TrayBloodPressure"));
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =true;
			// BpCollider is enabled here, so the BP step can only fire after the oxygen mask has
			// come back.
			GameObject.Find ("BpCollider").GetComponent<BoxCollider2D> ().enabled = true;
			yield return new WaitForSeconds (1f);
			GameObject.Find ("smile").GetComponent<Image> ().enabled = false;
		}
		else if (obj.name == "movingBpTool") {
			GameObject.Find ("smile").GetComponent<Image> ().enabled = true;
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("StarParticles").GetComponent<ParticleSystem> ().Play ();
			iTween.MoveTo (obj, iTween.Hash ("position", new Vector3 (-91f, -537f, 0f), "time", 0.25, "islocal", true));
			yield return new WaitForSeconds (0.25f);
			obj.GetComponent<Image> ().enabled = false;
			// The text on the tool's first child is hidden along with the tool image.
			obj.transform.GetChild (0).GetComponent<Text> ().enabled = false;
			GameObject.Find ("TrayBloodPressure").GetComponent<Image> ().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find ("TrayBloodPressure").gameObject);
			yield return new WaitForSeconds (0.2f);
			StartCoroutine("NextToolAnimate",GameObject.Find("TrayThermometer"));
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =true;
			yield return new WaitForSeconds (1f);
			GameObject.Find ("smile").GetComponent<Image> ().enabled = false;
			// The thermometer collider is enabled 1 s after the hint reappears, so it stays
			// inactive during the smile.
			GameObject.Find ("TemperatueColl").GetComponent<BoxCollider2D> ().enabled =true;
		} 
		else if (obj.name == "movingThermometer") {
			GameObject.Find ("smile").GetComponent<Image> ().enabled = true;
			GameObject.Find ("StarParticles").GetComponent<ParticleSystem> ().Play ();
			iTween.MoveTo (obj, iTween.Hash ("position", new Vector3 (-17f, -373f, 0f), "time", 0.25, "islocal", true));
			yield return new WaitForSeconds (0.25f);
			obj.GetComponent<Image> ().enabled = false;
			GameObject.Find ("TrayThermometer").GetComponent<Image> ().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find ("TrayThermometer").gameObject);
			yield return new WaitForSeconds (0.2f);
			GameObject.Find ("HandHint").GetComponent<Image> ().enabled =true;
			StartCoroutine("NextToolAnimate",GameObject.Find ("TraySthetoscope"));
			yield return new WaitForSeconds (1f);
			GameObject.Find ("smile").GetComponent<Image> ().enabled = false;
			// The stethoscope collider is enabled the same way, 1 s after the next tray is
			// highlighted.
			GameObject.Find ("SthethColl").GetComponent<BoxCollider2D> ().enabled =true;
		}
		else if (obj.name == "movingSthethCable") {
			GameObject.Find ("smile").GetComponent<Image> ().enabled = true;
			GameObject.Find ("StarParticles").GetComponent<ParticleSystem> ().Play ();
			iTween.MoveTo (obj, iTween.Hash ("position", new Vector3 (207, -455, 0f), "time", 0.25, "islocal", true));
			yield return new WaitForSeconds (0.25f);
			obj.GetComponent<Image> ().enabled = false;
			GameObject.Find ("TraySthetoscope").GetComponent<Image> ().enabled = true;
			StartCoroutine ("ButtonViberation", GameObject.Find ("TraySthetoscope").gameObject);
			yield return new WaitForSeconds (1.5f);
			GameObject.Find ("smile").GetComponent<Image> ().enabled = false;
			// This is the end of the tool chain. With default SendMessage options, a missing
			// CallGamePlay2 receiver logs an error.
			GameObject.Find ("ControllerObject").SendMessage ("CallGamePlay2");
		}
	}
	/// <summary>
	/// Pulses the object up to 1.2× and back, taking about 0.22 s in total. The TweenScale is added
	/// fresh and then removed by ButtonTweenDestroy, so a later pulse on the same object finds no
	/// leftover component.
	/// </summary>
	IEnumerator ButtonViberation(GameObject obj)
	{
		yield return new WaitForSeconds(0.02f);
		obj.gameObject.AddComponent<TweenScale>();
		obj.GetComponent<TweenScale> ().from = new Vector2 (1, 1);
		obj.GetComponent<TweenScale> ().to = new Vector2 (1.2f, 1.2f);
		obj.GetComponent<TweenScale> ().duration = 0.1f;
		obj.GetComponent<TweenScale> ().enabled = true;
		yield return new WaitForSeconds(0.1f);
		// The reverse takes the same 0.1 s as the forward scale. ButtonTweenDestroy waits that
		// long before removing the component.
		obj.GetComponent<TweenScale> ().PlayReverse ();
		StartCoroutine ("ButtonTweenDestroy", obj.gameObject);
	}

	IEnumerator ButtonTweenDestroy(GameObject gobject)
	{
		yield return new WaitForSeconds (0.1f);
		Destroy (gobject.GetComponent<TweenScale> ());
	}

	/// <summary>
	/// WaitForSeconds(0) still yields for a frame before the tray starts a looping ping-pong scale
	/// between its size and 1.2×. Nothing in this method stops the loop.
	/// </summary>
	IEnumerator NextToolAnimate(GameObject obj){


		yield return new WaitForSeconds (0f);
		iTween.ScaleTo (obj, iTween.Hash ("time", 0.2f, "scale", Vector3.one * 1.2f, "easeType", iTween.EaseType.linear,"looptype" , iTween.LoopType.pingPong));
		yield return new WaitForSeconds (0.5f);
		// After 0.5 s the tray is untagged (no longer NotMove) and set to opaque white, marking it
		// as the active tool.
		obj.tag = "Untagged";
		obj.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
	}
}
