/*
 * Fills an array by repeating a pattern, doubling the copied block each round instead of writing
 * elements one by one.
 */
using System;

namespace Extensions {
    public static class ArrayExtensions {
        //fast array filling https://stackoverflow.com/questions/3195128/fastest-way-to-broadcast-a-value-to-all-elements-of-an-array
        public static void Fill<T>(this T[] destinationArray, params T[] value) {
            Array.Copy(value, destinationArray, value.Length);

            int length = value.Length;
            int arrayToFillHalfLength;
            // Example: destination 10, value 3. Copy 3 elements, grow to 6, stop because 12 ≥ 10,
            // then the final copy adds 4 more.
            while ((arrayToFillHalfLength = length << 1) < destinationArray.Length) {
                Array.Copy(destinationArray, 0, destinationArray, length, length);
                length = arrayToFillHalfLength;
            }

            Array.Copy(destinationArray, 0, destinationArray, length, destinationArray.Length - length);
        }
    }
}
