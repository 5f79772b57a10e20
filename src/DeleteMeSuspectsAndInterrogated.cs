/*
 * Runs a randomized interrogation chain a hundred times in a row and logs every round. Each run
 * starts with suspect 0 interrogated and two suspects mentioned. It then picks someone from
 * SuspectsPool to interrogate and adds two new mentions, five more times. RunSequence resets all
 * four shared lists at its start. Start waits until RunSequence sets testingCoroutine to null, so
 * runs never overlap. Each run ends by printing both orders and checking that no interrogated
 * suspect is among the two mentions recorded for that interrogation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class DeleteMeSuspectsAndInterrogated : MonoBehaviour
{
   /// <summary>
   /// Suspects that can still be picked for interrogation; SelectToInterrogate removes the one it
   /// picks.
   /// </summary>
   public List<int> SuspectsPool = new List<int>();
   /// <summary>
   /// Unmentioned IDs 0 to 5, kept in ascending order because Remove preserves order, so index 0 is
   /// ID 0 for as long as 0 is still in the list.
   /// </summary>
   public List<int> SuspectsNotMentioned=new List<int> { 0, 1, 2, 3, 4, 5 };
   public List<int> Interrogated=new List<int>();
   /// <summary>
   /// Every mention in order, always two entries per interrogation, so entries 2i and 2i+1 belong
   /// to Interrogated[i].
   /// </summary>
   public List<int> SuspectsOrder = new List<int>();

   IEnumerator testingCoroutine;



   public IEnumerator Start()
   {

       for (int i = 0; i < 100; i++)
       {
           testingCoroutine = RunSequence();
           StartCoroutine(testingCoroutine);
           // Polls once a frame until RunSequence clears testingCoroutine near its end.
           while (testingCoroutine != null) {yield return null; }
       }
   }
    IEnumerator RunSequence()
    {
        SuspectsPool = new List<int>();
        SuspectsNotMentioned = new List<int> { 0, 1, 2, 3, 4, 5 };
        Interrogated = new List<int>();
        SuspectsOrder = new List<int>();

        print("*********Round1*************");
        print("We start by interrogating 0");
        Interrogated.Add(0);
        print("We add to the suspects #1 Lars");
        SuspectsPool.Add(1);
        SuspectsOrder.Add(1);

        SuspectsNotMentioned.Remove(1);
        // After removing 1 the list is {0,2,3,4,5}, so indices 2 to 4 give ID 3, 4 or 5 as the
        // second first-round suspect.
        int RandomID_number = UnityEngine.Random.Range(2, SuspectsNotMentioned.Count);
        int RandomID = SuspectsNotMentioned[RandomID_number];
        SuspectsPool.Add(RandomID);
        SuspectsOrder.Add(RandomID);
        SuspectsNotMentioned.Remove(RandomID);
        print("We also add to the suspects " + RandomID);
        yield return null;
        yield return null;


        print("*********Round2*************");
        SelectToInterrogate();
        // Passing true skips index 0, so suspect 0 cannot be mentioned in round 2; the later
        // rounds pass false.
        AddTwoRandomSuspects(true);
        // Four more rounds give six interrogations and twelve mentions in total, matching the 2i
        // and 2i+1 pairing used by ExecuteTests2.
        for (int i = 0; i < 4; i++)
        {
            yield return null;
            yield return null;
            print("*********Round*************" + (i + 3));
            SelectToInterrogate();
            AddTwoRandomSuspects(false);
        }
        DisplayInterrogated();
        DisplaySuspects();

        if (ExecuteTests2()) print("test 1 complete all suspects are unique");
            else Debug.LogError("test 1 failed we have duplicates in interogation");
        if (ExecuteTests2()) print("test 2 complete no suspect suggest himself");
        else Debug.LogError("test 2 failed a suspect has mentioned himself ");

        testingCoroutine = null;
        yield return null;
        yield return null;

    }

    bool ExecuteTests2()
   {
       for (int i= 0;i<Interrogated.Count;i++)
        {
            // Pairs interrogation i with the two mentions it produced; for round one that is
            // suspect 0 with entries 0 and 1.
            if (Interrogated[i] == SuspectsOrder[i*2] ||Interrogated[i] == SuspectsOrder[i*2 +1]) return false;
        } 
        return true;
   }
   void DisplayInterrogated()
   {
       string myArrString = "The order the interrogation was : ";
       foreach (int number in Interrogated)
       {
            myArrString += ("/" + number +  "/");  
       }
       print(myArrString);
   }
   void DisplaySuspects()
   {
       string myArrString = "The order the suspects are mentioned was : ";
       foreach (int number in SuspectsOrder)
       {
            myArrString += ("/" + number +  "/");  
       }
       print(myArrString);
   }

      void SelectToInterrogate()
      {
         // Rerolls whenever the pick is suspect 0, which later rounds can add to the pool, so 0 is
         // not interrogated again.
         int n = UnityEngine.Random.Range(0, SuspectsPool.Count);
         int randomToInterrogate = SuspectsPool[n];
         while (randomToInterrogate==0)
         {
            n = UnityEngine.Random.Range(0, SuspectsPool.Count);
            randomToInterrogate = SuspectsPool[n];
         }
         print("We will interrogate #"+randomToInterrogate);
         Interrogated.Add(randomToInterrogate);
         SuspectsPool.RemoveAt(n);
         string myArrString = "The order the suspects got mentioned is: ";
         foreach (int number in SuspectsPool)
         {
            myArrString += ("/" + number +  "/");  
         }
         print(myArrString);

      }
   void AddTwoRandomSuspects(bool excludeFirst=false)
   {
      // The suspect just chosen by SelectToInterrogate; removing it from the unmentioned list
      // keeps it from mentioning itself.
      int CurrentSuspect = Interrogated[Interrogated.Count-1];
      SuspectsNotMentioned.Remove(CurrentSuspect);

      int ExcludeNumber;
      if (excludeFirst) ExcludeNumber=1;
      else ExcludeNumber = 0;
      
      print("We are adding a random suspect");
      if (SuspectsNotMentioned.Count > 0)
      {
        // Example for round 2: after 4 is interrogated and SuspectsNotMentioned is {0,2,3,5},
        // ExcludeNumber 1 draws index 1 to 3, so the result is ID 2, 3 or 5.
        int RandomID_number = UnityEngine.Random.Range(ExcludeNumber, SuspectsNotMentioned.Count);
        int RandomID = SuspectsNotMentioned[RandomID_number];
        // Only new IDs join the pool, but the mention is always recorded in SuspectsOrder.
        if (SuspectsPool.IndexOf(RandomID) == -1)
        {
            SuspectsPool.Add(RandomID);
        }
        SuspectsOrder.Add(RandomID);
        print("The first suspect is " + RandomID);
        SuspectsNotMentioned.Remove(RandomID);

        if (SuspectsNotMentioned.Count > 0)
        {
            int RandomID2_number = UnityEngine.Random.Range(ExcludeNumber, SuspectsNotMentioned.Count);
            int RandomID2 = SuspectsNotMentioned[RandomID2_number];
            if (SuspectsPool.IndexOf(RandomID2) == -1)
            {
                SuspectsPool.Add(RandomID2);
            }
            SuspectsOrder.Add(RandomID2);
            print("The second suspect is " + RandomID2);
            SuspectsNotMentioned.Remove(RandomID2);
        }
        else
        {
            // With the unmentioned list used up, the second mention is drawn from all six IDs
            // (Range excludes 6), skipping the current suspect and the first mention. It is logged
            // but not pooled.
            int RandomID2;
            do
            {
                RandomID2 = UnityEngine.Random.Range(0, 6);
            } while ((RandomID2 == CurrentSuspect) || (RandomID2 == RandomID));
            SuspectsOrder.Add(RandomID2);
            print("The second suspect is " + RandomID2);
        }
      }
         else
      {
         
          // Both mentions are random IDs from 0 to 5, never the current suspect and different from
          // each other. They are added only to SuspectsOrder, not to the pool.
          int RandomID;
          do
          {
              RandomID = UnityEngine.Random.Range(0, 6);
          } while ((RandomID == CurrentSuspect));

          int RandomID2;
          do
          {
                RandomID2 = UnityEngine.Random.Range(0, 6);
          } while ((RandomID2 == CurrentSuspect) || (RandomID2 == RandomID));

            SuspectsOrder.Add(RandomID);
            print("The first random suspect is " + RandomID);
            SuspectsOrder.Add(RandomID2);
            print("The second random suspect is " + RandomID2);
      }

   }
}
