/*
 * Draws the requested number of distinct random integers from [min, max), sorts them ascending in
 * place and copies them into a Collection. Each slot gets a candidate that GetUniqueValue redraws
 * until it matches no filled slot, and SortAscending then orders the array. GetSortedUniqueLongs
 * follows the same path but also writes values to the console and appends each sorted value to a
 * file.
 */
using System;

namespace RandomUtilities
{
    class UniqueRandomNumbers
    {
        /// <summary>
        /// Exchange sort: each later value smaller than position i is swapped into i, so after pass
        /// i the i-th smallest value sits there. It sorts the caller's array in place and returns
        /// that same array.
        /// </summary>
        public int[] SortAscending(int[] values)
        {
            for(int i = 0, j, temp, count = values.Length; i < count - 1; i++)
                for(j = i+1; j < count; j++)
                    if(values[i] > values[j])
                    {
                        temp = values[i];
                        values[i] = values[j];
                        values[j] = temp;
                    }
            return values;
        }

        /// <summary>
        /// On a match the method draws again and recurses, so the returned value has been checked
        /// against every slot. For example, with existing {3, 5} and candidate 5, a redraw of 3
        /// recurses again until neither value is hit.
        /// </summary>
        public int GetUniqueValue(int[] existing, int candidate, int min, int max, Random random)
        {
            for(int i = 0; i < existing.Length; i++)
                if(existing[i] == candidate)
                {
                    candidate = random.Next(min, max);
                    candidate = GetUniqueValue(existing, candidate, min, max, random);
                }
            return candidate;
        }

        public System.Collections.ObjectModel.Collection<int> GetSortedUniqueInts(int count, int min, int max)
        {
            // The seed is the tick count cut to 32 bits, so two calls within one tick yield the
            // same sequence.
            Random random = new Random((int)(DateTime.Now.Ticks));
            System.Collections.ObjectModel.Collection<int> result = new System.Collections.ObjectModel.Collection<int>();
            // Only max - min distinct values can be drawn; asking for more would draw for ever.
            if(count > (long)max - min) throw new ArgumentOutOfRangeException("count");
            int[] values = new int[count];
            int candidate = 0;
            // Each value is checked against the whole array; slots not yet filled hold min - 1,
            // which is never drawn, so they match nothing.
            for(int k = 0; k <= count - 1; k++) values[k] = min - 1;
            // If min is int.MinValue, the fill value wraps to int.MaxValue, which Next(min, max)
            // also never returns.
            for(int k = 0; k <= count - 1; k++)
            {
                candidate = random.Next(min, max);
                values[k] = GetUniqueValue(values, candidate, min, max, random);
            }
            SortAscending(values);
            for(int l = 0; l < values.Length; l++)
                result.Add(values[l]);
            return result;
        }
        public System.Collections.ObjectModel.Collection<long> GetSortedUniqueLongs(int count, int min, int max)
        {
            Random random = new Random((int)(DateTime.Now.Ticks));
            System.Collections.ObjectModel.Collection<long> result = new System.Collections.ObjectModel.Collection<long>();
            if(count > (long)max - min) throw new ArgumentOutOfRangeException("count");
            int[] values = new int[count];
            int candidate = 0;
            for(int k = 0; k <= count - 1; k++) values[k] = min - 1;
            for(int k = 0; k <= count - 1; k++)
            {
                candidate = random.Next(min, max);
                // Writes each raw draw, taken before the duplicate check, to the console after a
                // prefix string.
                Console.WriteLine(pTBFgOIJZrlc37S7ER.VY48ebKNHgwDP6EfSo.WTPdOsm7o9(30024)+candidate);
                values[k] = GetUniqueValue(values, candidate, min, max, random);
            }
            SortAscending(values);
            string logPath = pTBFgOIJZrlc37S7ER.VY48ebKNHgwDP6EfSo.WTPdOsm7o9(30038);
            for(int l=0;l<values.Length;l++)
            {
                string valueText = Convert.ToString(values[l]);
                Console.WriteLine(pTBFgOIJZrlc37S7ER.VY48ebKNHgwDP6EfSo.WTPdOsm7o9(30068)+valueText);
                // FileMode.Append creates the file if it is absent and keeps earlier lines, and
                // the file is reopened for every value.
                using(System.IO.FileStream stream = new System.IO.FileStream(logPath, System.IO.FileMode.Append)){
                    using(System.IO.StreamWriter writer = new System.IO.StreamWriter(stream)){
                        writer.WriteLine(pTBFgOIJZrlc37S7ER.VY48ebKNHgwDP6EfSo.WTPdOsm7o9(30082)+valueText);
                        writer.Close();
                        stream.Close();
                    }
                }
                result.Add(Convert.ToInt64(valueText));
            }
            return result;
        }
    }
}
