/*
 * Picks up to three distinct animation curves at random from the serialized array. GetCurvers
 * keeps drawing indexes and skips repeats until it holds min(3, curves.Length) curves.
 */
using UnityEngine;
using System.Collections.Generic;

class AICurve : MonoBehaviour
{
    [SerializeField]
    AnimationCurve[] curves;

    public List<AnimationCurve> GetCurvers()
    {
        List<int> usedIndexes = new List<int>();
        List<AnimationCurve> result = new List<AnimationCurve>();
        System.Random rand = new System.Random();
        // With five curves the loop stops at three; with two it stops at two; with none it returns
        // an empty list.
        while (result.Count < 3 && result.Count < curves.Length)
        {
            int index = rand.Next(curves.Length);
            if (usedIndexes.Contains(index))
            {
                continue;
            }
            usedIndexes.Add(index);
            result.Add(curves[index]);
        }
        return result;
    }
}
