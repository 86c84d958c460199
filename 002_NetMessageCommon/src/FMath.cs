/*
 * Picks a dictionary key at random, with a chance proportional to its weight, by drawing from
 * Unity's Random.Range over the total weight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FMath
{
    public static T GetRandomByWeightedFrequencyList<T>(Dictionary<T, float> F)
    {
        T temp = default(T);
        float sum = 0;
        foreach (var f in F)
        {
            sum += f.Value;
        }
        double randomNum = GetRandomRange(0, sum);

        foreach (var f in F)
        {
            // Example: weights A=1 and B=3 give a sum of 4. A draw of 2.5 exceeds A's 1, drops to
            // 1.5 and lands on B. An empty dictionary returns default(T).
            if (randomNum <= f.Value)
            {
                temp = f.Key;
                break;
            }
            randomNum -= f.Value;
        }
        return temp;
    }
    /// <summary>
    /// 获取两个数之间的随机数
    /// </summary>
    public static float GetRandomRange(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}
