using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // This object outlives scene loads; a second copy appears if its scene is loaded again, as
        // nothing here removes duplicates.
        DontDestroyOnLoad(gameObject);     
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
