/*
 * Compares two colours channel by channel with exact float equality, no tolerance.
 */
using UnityEngine;

namespace Extensions
{
    public static class ColorExtension
    {
        public static bool IsEqualToColor(this Color first, Color second) 
            => first.r == second.r && first.g == second.g && first.b == second.b && first.a == second.a;
    }
}
