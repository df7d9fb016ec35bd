/*
 * Shuffles an array in place with the Fisher–Yates method, using a new System.Random on each call.
 * It returns the same array it was given.
 */
using System;

namespace RALVIBEX.Utils
{
    public class MathUtils
    {
        public static T[] KnuthShuffle<T>(T[] array)
        {
            System.Random random = new System.Random();
            // On the last pass j can only equal i, and an empty array is returned untouched.
            for (int i = 0; i < array.Length; i++)
            {
                int j = random.Next(i, array.Length); // Don't select from the entire array on subsequent loops
                T temp = array[i]; array[i] = array[j]; array[j] = temp;
            }
            return array;
        }
    }

}
