/*
 * Tints the attached GUIText dark translucent gray and caches it in text.
 */
using UnityEngine;

public class GUIHealth : MonoBehaviour {
	public GUIText text;
	void Start () {
		guiText.material.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
		text = GetComponent(typeof(GUIText)) as GUIText;
	}
}
