/*
 * Shows the selected character and animates blink and pain overlays by toggling named UI Images in
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterAnimation : MonoBehaviour
{

	public GameObject[] Character;

	void Start()
	{
		// CharacterSelect is one-based: a value of 1 activates Character[0].
		Character[StaticVariables.CharacterSelect - 1].SetActive(true);
		// First call at 0.5 s, then every 1.8 s; each blink finishes 0.9 s after its call, so
		// blinks never overlap.
		InvokeRepeating("eyeCloseAnimation",0.5f,1.8f);

	}

	public void eyeCloseAnimation()
	{
		StartCoroutine("EyesAnim");
	}

	IEnumerator EyesAnim()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("EyeClose").GetComponent<Image>().enabled = true;
		yield return new WaitForSeconds(0.4f);
		GameObject.Find("EyeClose").GetComponent<Image>().enabled = false;
	}

	public void PainAnimation()
	{
		StartCoroutine("PainAnim");
	}

	IEnumerator PainAnim()
	{
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("Pain").GetComponent<Image>().enabled = true;
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("Pain").GetComponent<Image>().enabled = false;
	}

	void Update()
	{

	}


}
