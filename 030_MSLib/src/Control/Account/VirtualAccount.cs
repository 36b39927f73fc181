/*
 * Returns a numeric string that stays the same for each whole UTC hour, because the random
 * generator is seeded from the date and hour.
 */
using System;

namespace MSLib.Control.Account
{
    public static class VirtualAccount
    {
        public static string GetVirtualAccount()
        {
            DateTime dt = DateTime.UtcNow;
            int seed = dt.Year * 1000000 + dt.Month * 10000 + dt.Day * 100 + dt.Hour;

            Random r = new Random(seed);

            return r.Next(1000000, int.MaxValue).ToString();
        }
    }
}
