/*
 * Tags a scene object with an id and its villain object.
 */
using UnityEngine;

public class TTF_Question : MonoBehaviour
{
    public int id;

    public GameObject Villain;

}
