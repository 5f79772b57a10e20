/*
 * Enum of colour and clothing labels such as red, denim and ties.
 */
using UnityEngine;

public enum Tag
{
    red, denim, belts, striped_shirts, bracelets, black, dark_colours, ties, blue, hoodies, checked_shirts, bright_colours, sunglasses, coats, formal_clothes, spotted_shirts, watches, brown, T_Shirts
}
