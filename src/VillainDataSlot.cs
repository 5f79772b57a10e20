/*
 * Serializable slot with title, label, sprite, index and a correctness flag hidden from the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct VillainDataSlot
{
    public string titleText;
    public string labelText;
    public Sprite characterTexture;
    public int index;
    [HideInInspector] public bool isAnsweredCorrectly;
}
