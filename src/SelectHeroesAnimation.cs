/*
 * On start, tweens the first child's scale to one over 3.6 seconds with a quadratic ease-out.
 */
using UnityEngine;

public class SelectHeroesAnimation : MonoBehaviour {
    [SerializeField] private GameObject TopBlack;
    [SerializeField] private GameObject BottomBlack;

    private void Start() {
        LeanTween.scale(transform.GetChild(0).gameObject, Vector3.one, 3.6f).setEaseOutQuad();
    }
}
