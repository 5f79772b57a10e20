/*
 * Sends a swarm of spawn objects along Bézier paths taken from the curves list. DropCoins rebuilds
 * one path per curve and starts a LeanTween move for each coin. A change in the RectTransform's
 * size rebuilds the paths and restarts the swarm, and disabling parks every object at
 * inactivePosition.
 */
using UnityEngine;

public class DK_MoveSwarmOnCurve : MonoBehaviour
{
    public SumBezierCurves[] curves;
    public GameObject[] spawn;
    public LTBezierPath[] paths;
    public int numberOfCoins;

    public Vector2 inactivePosition = new Vector2(-2000, 0);

    private Vector3[] baseScales;

    public void DropCoins(int _numberOfCoins)
    {
        numberOfCoins = _numberOfCoins;

        paths = new LTBezierPath[curves.Length];
        CalculatePaths();
        SetNotesOnJourney();
    }

    void SetNotesOnJourney()
    {
        int spawnIndex = 0;
        if (baseScales == null || baseScales.Length != spawn.Length)
        {
            baseScales = new Vector3[spawn.Length];
            for (int j = 0; j < spawn.Length; j++)
                baseScales[j] = spawn[j].transform.localScale;
        }
        // Spawn objects are reused in turn, starting from index 1: with three objects the coins
        // use indices 1, 2, 0, 1 and so on.
        for (int i = 0; i < numberOfCoins; i++)
        {
            if (spawnIndex >= spawn.Length - 1)
                spawnIndex = -1;
            spawnIndex++;

            // The scale is taken from the object's original scale on each reuse, so it does not
            // shrink cumulatively.
            spawn[spawnIndex].transform.localScale = baseScales[spawnIndex] * Random.Range(0.5f, 1f);
            // Each coin gets a random path, a 3.3 to 3.7 s trip and up to 0.2 s of delay. The loop
            // count is numberOfCoins / 6 in integer division, so 32 coins give 5 loops.
            LeanTween.move(spawn[spawnIndex], paths[Random.Range(0, paths.Length)], Random.Range(3.3f, 3.7f)).setDelay(Random.Range(0, 0.2f)).setEaseInCubic().setLoopClamp().setLoopCount(numberOfCoins / 6);
        }
    }

    void CalculatePaths()
    {
        if(paths != null)
        {
            for (int i = 0; i < paths.Length; i++)
            {
                paths[i] = curves[i].GetBezierCurvePath();
            }
        }
    }

    protected void OnRectTransformDimensionsChange()
    {
        CalculatePaths();
        CancelCurrentJourney();
        SetNotesOnJourney();
    }

    public void CancelCurrentJourney()
    {
        for (int i = 0; i < spawn.Length; i++)
        {
            LeanTween.cancel(spawn[i]);
            (spawn[i].transform as RectTransform).anchoredPosition = inactivePosition;
        }
    }

    public void OnDisable()
    {
        CancelCurrentJourney();
    }
}
