/*
 * Assigns the dialog plane sprite to this Image once, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaneSpriteSetup : MonoBehaviour {
	private void Awake() {
		GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();
		Destroy(this);
	}
}
