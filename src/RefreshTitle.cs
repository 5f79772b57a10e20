/*
 * Forces this text's mesh and then its layout to rebuild at once on Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RefreshTitle : MonoBehaviour {

    void Awake () {
		GetComponent<TMP_Text>().ForceMeshUpdate();
		LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
	}

}
