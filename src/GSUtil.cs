/*
 * Adds an in-place shuffle extension for lists: each slot, from the end, swaps with a random slot
 * at or before it.
 */
using System;
using System.Collections.Generic;

public static class GSUtil
{
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;

        System.Random rand = new System.Random();

        while (n > 1)
        {
            int k = (rand.Next(0, n)) % n;
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
