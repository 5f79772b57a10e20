/*
 * Static helpers: random picks without repeats, character and substring position searches, a
 * recursive child lookup by name, recursive directory copying, angle-to-vector conversion and
 * small UI helpers. Each random method fills a pool, then repeatedly takes a random index with
 * UnityEngine.Random.Range and removes that entry, so no pool entry is drawn twice. The helpers
 * are independent of each other except that ReturnDecendantOfParent reports its match through the
 * static descendant field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MyGameUtilities : MonoBehaviour
{
    /// <summary>
    /// Result slot of ReturnDecendantOfParent; being static, it keeps its value between calls and
    /// is shared by every caller.
    /// </summary>
    public static GameObject descendant=null;

    public static string[] LineEndingChars = new string[] { "\r\n", "\r", "\n" };


    /// <summary>
    /// Draws numberOfnumbers distinct values from 0 to lengthOfnumbers - 1 in random order, so (5,
    /// 3) might give [4, 0, 2]. Asking for more values than the range holds empties the pool, and
    /// the indexer then throws.
    /// </summary>
    public static List<int> ReturnXNumbers(int lengthOfnumbers, int numberOfnumbers)
    {
        List<int> result = new List<int>();
            List<int> available = new List<int>();
            for (int i=0; i<lengthOfnumbers;i++){
                available.Add(i);
            }

            for (int i=0; i<numberOfnumbers; i++){
                int index = UnityEngine.Random.Range(0, available.Count);
                int randomNumber = available[index];
                result.Add(randomNumber);
            available.RemoveAt(index); // list won't have this number left after it's been used once
        }

        return result;
    }
    /// <summary>
    /// same as abov, but with a pre-existing list for limitations
    /// </summary>
    /// <param name="listOfNumbers"></param>
    /// <param name="numberOfnumbers"></param>
    /// <returns></returns>
    public static List<int> ReturnXNumbers(List<int> listOfNumbers, int numberOfnumbers)
    {
        List<int> result = new List<int>();
        // The pool is a copy, so the caller's list is left intact; duplicate entries in it can
        // each be drawn once.
        List<int> available = new List<int>();
        for (int i = 0; i < listOfNumbers.Count; i++)
        {
            available.Add(listOfNumbers[i]);
        }

        for (int i = 0; i < numberOfnumbers; i++)
        {
            int index = UnityEngine.Random.Range(0, available.Count);
            int randomNumber = available[index];
            result.Add(randomNumber);
            available.RemoveAt(index); // list won't have this number left after it's been used once
        }

        return result;
    }

    /// <summary>
    /// Shuffles by drawing from theList itself, which leaves the caller's list empty; callers that
    /// still need the original must pass a copy.
    /// </summary>
    public static List<int> RandomizeExistingList(List<int> theList) {
        List<int> temporaryResult = new List<int>();

        for (int i = theList.Count; i > 0; i--) {
            int index = UnityEngine.Random.Range(0, theList.Count);
            temporaryResult.Add(theList[index]);
            theList.RemoveAt(index);//ensures randomness - basically spinning a number wheel
        }

        return temporaryResult;
    }

    /// <summary>
    /// Distinct values from MinRange up to but not including maxRange, so (3, 7, 2) draws two of 3,
    /// 4, 5 and 6.
    /// </summary>
    public static List<int> GenerateRandomList(int MinRange, int maxRange, int listSize) {

        List<int> numbers = new List<int>();
        List<int> results = new List<int>();
        for (int i=MinRange; i<maxRange; i++) {
            numbers.Add(i);
        }

        for (int i = listSize; i > 0; i--) {
            int index = UnityEngine.Random.Range(0, numbers.Count);
            results.Add(numbers[index]);
            numbers.RemoveAt(index);
        }

        return results;
    }

    public static List<int> GenerateRandomList(int Range, int listSize) {

        List<int> numbers = new List<int>();
        List<int> results = new List<int>();
        for (int i = 0; i < Range; i++) {
            numbers.Add(i);
        }

        for (int i = listSize; i > 0; i--) {
            int index = UnityEngine.Random.Range(0, numbers.Count);
            results.Add(numbers[index]);
            numbers.RemoveAt(index);
        }

        return results;
    }

    public static List<int> GenerateNumberedList(int minInclusive, int maxExclusive) {
        List<int> results = new List<int>();
        for (int i=minInclusive; i<maxExclusive; i++) {
            results.Add(i);
        }

        return results;

    }

    public static int CountCharsInPath(string text, char characterInSearch) {
        int count = 0;
        for (int i = 0; i < text.Length; i++) {
            if (text[i] == characterInSearch) {
                count++;
            }
        }
      
        return count;
    }

    /// <summary>
    /// Decrements TimesX on each match and stops when it reaches zero: for "a/b/c", '/', 2 the
    /// second slash is hit at i = 3, so 3 is returned. With fewer matches the loop runs out and the
    /// last index, Text.Length - 1, is returned.
    /// </summary>
    public static int GetIndexOfAtTimesX(string Text, char CharacterInSearch, int TimesX) {
        int index = 0;
        for (int i=0; i< Text.Length;i++) {
            index = i;
            if (Text[i] == CharacterInSearch) {
                TimesX--;
            }
            if (TimesX == 0) {
                break;
            }
           
        }
        return index;
    }
    /// <summary>
    /// Each pass searches only the text after the previous hit and adds that offset, so index stays
    /// relative to theMainText: for "ab--cd--ef", "--", 2 the first pass gives 4, the rest "cd--ef"
    /// adds 4, and 8 is the index of 'e'. A missing occurrence returns -1.
    /// </summary>
    public static int GetIndexOfTargetStringOfAtTimesX(string theMainText, string targetstring, int TimesX, int additionalCharsToRemove=0) {
        int index = 0;
        string temp = theMainText;
        int lengthToAdd = targetstring.Length + additionalCharsToRemove;
        for (int i = 0; i < TimesX; i++) {
            int foundIndex = temp.IndexOf(targetstring);

            if (foundIndex == -1)
                return -1;

            int tenmporaryIndex = foundIndex + lengthToAdd;

            index += tenmporaryIndex;
            temp = temp.Substring(tenmporaryIndex);
        }

        return index;
    }

    /// <summary>
    /// Depth-first search by name; a match at any depth is stored in the static descendant field,
    /// and the method returns that field rather than the recursive calls' results.
    /// </summary>
    public static GameObject ReturnDecendantOfParent(GameObject parent,string descendantName) {
        foreach (Transform child in parent.transform) {
            if (child.name == descendantName) {
                descendant = child.gameObject;
                break;
            } else {
                ReturnDecendantOfParent(child.gameObject, descendantName);
            }
        }

        return descendant;
    }

    public static void Copy(string sourceDirectory, string targetDirectory) {
        DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
        DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

        CopyAll(diSource, diTarget);
    }

    /// <summary>
    /// Copies the files first, then recurses into each subfolder; CopyTo with true overwrites files
    /// of the same name, so copying onto an existing tree merges into it.
    /// </summary>
    public static void CopyAll(DirectoryInfo source, DirectoryInfo target) {
        Directory.CreateDirectory(target.FullName);

        // Copy each file into the new directory.
        foreach (FileInfo fi in source.GetFiles()) {
            fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
        }

        // Copy each subdirectory using recursion.
        foreach (DirectoryInfo diSourceSubDir in source.GetDirectories()) {
            DirectoryInfo nextTargetSubDir =
                target.CreateSubdirectory(diSourceSubDir.Name);
            CopyAll(diSourceSubDir, nextTargetSubDir);
        }
    }

    public static Vector2 RadianToVector2(float radian) {
        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }

    /// <summary>
    /// 90 gives about (0, 1); float rounding leaves tiny non-zero components.
    /// </summary>
    public static Vector2 DegreeToVector2(float degree) {
        return RadianToVector2(degree * Mathf.Deg2Rad);
    }

    /// <summary>
    /// An empty list counts as all true.
    /// </summary>
    public static bool AreAllValuesTrue(List<bool> _values) {
        for (int i = 0; i < _values.Count; i++) {
            if (_values[i] == false) {
                return false;
            } 
               
        }

        return true;
    }

    internal static void ScrollDown(Scrollbar _scrollbar, float _duration = 0.4f)
    {
        LeanTween.value(_scrollbar.gameObject, _scrollbar.value, 0, _duration).setOnUpdate((float value) =>
        {
            _scrollbar.value = value;
        }).setEase(LeanTweenType.easeInOutQuad);
    }
    /// <summary>
    /// Regenerates the text mesh first so that the immediate layout rebuild uses the text's current
    /// size.
    /// </summary>
    public static void UpdateDimentionsTMP(TMP_Text _tmp)
    {
        _tmp.ForceMeshUpdate();
        LayoutRebuilder.ForceRebuildLayoutImmediate(_tmp.transform as RectTransform);
    }


    /// <summary>
    /// "a/b/c" gives "a/b"; a path with no '/' makes LastIndexOf return -1 and Substring throw.
    /// </summary>
    public static string ReturnThePathOneUp(string path) {
        return path.Substring(0, path.LastIndexOf('/'));

    }

    /// <summary>
    /// Components of type T, which may be an interface, on the object and its active children.
    /// </summary>
    public static List<T> GetComponentsWithInterface<T>(GameObject _gameObject)
    {
        return new List<T>(_gameObject.GetComponentsInChildren<T>());
    }
}
