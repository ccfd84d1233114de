/*
 * Applies an inspector-set RGB color to a Text when the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTextColor : MonoBehaviour {

public Text txt;
public float r;
public float b;
public float g;
	// Use this for initialization
	void Awake () {
        // r, g and b are on a 0–255 scale and divided down to Unity's 0–1 range; for example, r =
        // 255 gives 1.0, full red.
        txt.color = new Color(r/255,g/255,b/255);
	}
}
