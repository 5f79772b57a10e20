/*
 * Tags a RawImage with an Ingredients value and caches that image in Awake, where myRawimage reads
 * it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static DalvoRix.DalvoRixManager;



public class DalvoRix_TickIngredient : MonoBehaviour
{   

   public Ingredients Ingredient;
   [HideInInspector]
   public RawImage myRawimage;

   public void Awake()
    {
        myRawimage = GetComponent<RawImage>();

    }


   

}
