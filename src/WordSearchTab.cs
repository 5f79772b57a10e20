/*
 * Enum of three word search tabs: Search, Lesson and Letter.
 */
using UnityEngine;

public enum WordSearchTab
{
    Search, Lesson, Letter
}
