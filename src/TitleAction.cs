/*
 * Shows the version text asset's contents in the VersionDisplay child's Text, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleAction : MonoBehaviour {

	// [引数の初期設定]

	// バージョン番号
	public TextAsset itsVersionText;


	void Start () {
		// バージョン番号の表示
		transform.Find ("VersionDisplay").GetComponent<Text> ().text = itsVersionText.text;
		Destroy (this);
	}

}
