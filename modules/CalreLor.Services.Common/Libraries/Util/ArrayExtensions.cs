/*
 * Gives a shallow copy of an array: a new array of the same length with the same elements.
 */
using System;

namespace CalreLor.Libraries.Util
{
    public static class ArrayExtensions
    {
        public static T[] Copy<T>(this T[] array)
        {
            var copy = new T[array.Length];
            Array.Copy(array, copy, array.Length);
            return copy;
        }
    }
}
