/*
 * Detects a player passing through two trigger colliders in one direction. The order must be enter
 * 0, enter 1, exit 0, exit 1. Each matching event advances the stage, and any other event resets
 * it to Zero. The final exit reports the pass. With triggerOnlyOnce, every event after a completed
 * pass is ignored.
 */
using UnityEngine;

public class PassingPoint : MonoBehaviour
{



    
    [SerializeField]
    PassingStages passingStages;
    [SerializeField]
    bool triggerOnlyOnce;


    /// <summary>
    /// The declaration order matters because the handlers advance the stage with += 1.
    /// </summary>
    enum PassingStages
    {
        Zero,
        EnteredFirstCollider,
        EnteredSecondCollider,
        ExitedFirstCollider,
        ExitedSecondCollider,
    }


    internal void EnteredCollider(int ID)
    {
        if (triggerOnlyOnce && passingStages == PassingStages.ExitedSecondCollider)
        {
            return;
        }
        // Entering collider 0 after a completed pass starts a new pass.
        if (ID == 0 && (passingStages == PassingStages.Zero || passingStages == PassingStages.ExitedSecondCollider))
        {
            passingStages = PassingStages.EnteredFirstCollider;
        }
        else if (ID == 1 && passingStages == PassingStages.EnteredFirstCollider)
        {
            passingStages += 1;
        }
        else
        {
            // For example, entering collider 1 while at Zero lands here and stays at Zero, so a
            // pass in the reverse direction never counts.
            passingStages = PassingStages.Zero;
        }
    }

    internal void ExitedCollider(int ID)
    {
        if (triggerOnlyOnce && passingStages == PassingStages.ExitedSecondCollider)
        {
            return;
        }
        if (ID == 0 && passingStages == PassingStages.EnteredSecondCollider)
        {
            // EnteredSecondCollider becomes ExitedFirstCollider.
            passingStages += 1;
        }
        else if (ID == 1 && passingStages == PassingStages.ExitedFirstCollider)
        {
            // ExitedFirstCollider becomes ExitedSecondCollider, which completes the pass.
            passingStages += 1;
            PlayerPassedThePoint();
        }
        else
        {
            passingStages = PassingStages.Zero;
        }
    }



    private void PlayerPassedThePoint()
    {
        print("TEST PASSED");
    }
}
