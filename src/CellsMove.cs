/*
 * Starts endless back-and-forth drifting of three white and six red cell objects when the scene
 * begins, each found by name and tweened with iTween toward a fixed local target. No state is kept
 * and Update does nothing, so the tweens run on their own after Start.
 */
using UnityEngine;

public class CellsMove : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Each call uses the same pattern: linear easing with pingPong looping moves the object
		// between its starting local position and the target, one leg taking "time" seconds (7
		// here), and "islocal" reads the target relative to the parent. GameObject.Find matches
		// only active objects by name.
		iTween.MoveTo(GameObject.Find("whiteCell1"), iTween.Hash("time",7f,"position", new Vector3(108f, -58f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
		iTween.MoveTo(GameObject.Find("whiteCell2"), iTween.Hash("time",10f,"position", new Vector3(-97f,-84f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
		iTween.MoveTo(GameObject.Find("whiteCell3"), iTween.Hash("time",8f,"position", new Vector3(-103f,315f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
		iTween.MoveTo(GameObject.Find("RedCell1"), iTween.Hash("time",9f,"position", new Vector3(-174f,-214f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
		iTween.MoveTo(GameObject.Find("RedCell2"), iTween.Hash("time",5f,"position", new Vector3(87f,-63f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));

		iTween.MoveTo(GameObject.Find("RedCell3"), iTween.Hash("time",10f,"position", new Vector3(159f,197f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
		iTween.MoveTo(GameObject.Find("RedCell4"), iTween.Hash("time",3f,"position", new Vector3(-220f,-418f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
		iTween.MoveTo(GameObject.Find("RedCell5"), iTween.Hash("time",13f,"position", new Vector3(216f,-329f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
		iTween.MoveTo(GameObject.Find("RedCell6"), iTween.Hash("time",11f,"position", new Vector3(-246f,53f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
		
	}

	
	// Update is called once per frame
	void Update () {
	
	}


}
