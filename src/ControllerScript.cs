/*
 * Moves maskImage by 0.1 units each frame while the TouchController's Horizontal or Vertical axis
 * is past ±0.5, so the speed depends on frame rate. Each axis stops at a local-position limit:
 * ±230 on x, and from -393 to 323 on y.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerScript : MonoBehaviour {

	public TouchController Controller;
    public GameObject maskImage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update(){
        if(Controller.GetAxis("Horizontal") > 0.5f ){
            // The limit is tested before the step, so x can end up just past 230 after the final
            // move.
            if (maskImage.transform.localPosition.x < 230.0f)
            {
                maskImage.transform.Translate(0.1f, 0, 0);
            }
		}
		if(Controller.GetAxis("Horizontal") < -0.5f ){
            if (maskImage.transform.localPosition.x > -230.0f)
            {
                maskImage.transform.Translate(-0.1f, 0, 0);
            }
		}
		
		if(Controller.GetAxis("Vertical") > 0.5f ){
			if(maskImage.transform.localPosition.y < 323.0f){
				maskImage.transform.Translate(0,0.1f,0);
			}
		}
		if(Controller.GetAxis("Vertical") < -0.5f ){
			if(maskImage.transform.localPosition.y > -393.0f){
				maskImage.transform.Translate(0,-0.1f,0);
			}
		}

	}
}
