/*
 * Holds game state in static fields shared across scenes, such as the 1-based character index the
 * selection screen sets and reads.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour {

    public static int CharacterSelect = 1;

    
    public static bool beltStretchEnable, beltShrinkEnable;
    public static float CottonAlpha;
    public static bool  handPress, injHandleBool, BloodTestBool, SyrengeMoveOut, VeinHide;
    
   

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Restores defaults, including CharacterSelect back to the first character.
    /// </summary>
    public static void resetAllVariables()
    {
        beltStretchEnable = false;
        CottonAlpha =0;
        handPress = false;
        injHandleBool = false;
        BloodTestBool = false;
        SyrengeMoveOut = false;
        VeinHide = false;
        CharacterSelect = 1;
}
}
