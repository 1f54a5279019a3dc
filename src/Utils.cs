/*
 * Static string helpers. They strip combining marks after canonical decomposition, test prefixes
 * on the stripped forms, order strings by a number built from their character codes, and sort so
 * that strings without combining marks come before strings with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Numerics;

namespace OOWordGenerator3
{
    public static class Utils
    {
        public static string RemoveDiacritics(string s)
        {
            s = s.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            for (int k = 0; k < s.Length; k++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(s[k]) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(s[k]);
                }
            }
            return sb.ToString();
        }

        public static bool StartsWith(string a, string b)
        {
            a = RemoveDiacritics(a);
            b = RemoveDiacritics(b);
            
            return a.StartsWith(b);
        }

        /// <summary>
        /// Joins each string's decimal character codes into one number and compares those numbers.
        /// For example, "b" becomes 98 and "ab" becomes 9798, so the result is -1. An empty string
        /// gives an empty number text, and BigInteger.Parse throws on it.
        /// </summary>
        public static int Compare(string a, string b)
        {
            StringBuilder str1 = new StringBuilder();
            foreach (char ch in a)
                str1.Append((int)ch);

            string A = str1.ToString();
            str1.Clear();
            foreach (char ch in b)
                str1.Append((int)ch);

            string B = str1.ToString();

            BigInteger i1 = BigInteger.Parse(A);
            BigInteger i2 = BigInteger.Parse(B);

            return i1.CompareTo(i2);
        }

        /// <summary>
        /// Splits the input by whether removing diacritics changes a string. Each group is sorted
        /// with the default culture-aware comparer, and the unchanged group is returned first,
        /// followed by the other.
        /// </summary>
        public static List<string> SpecialSort(List<string> data)
        {
            List<string> withoutD = new List<string>();
            List<string> withD = new List<string>();
            foreach (var item in data)
            {
                string withoutDi = Utils.RemoveDiacritics(item);
                if (withoutDi.Equals(item))
                    withoutD.Add(item);
                else
                    withD.Add(item);
            }
            withoutD.Sort();
            withD.Sort();
            withoutD.AddRange(withD);

            return withoutD;
        }
    }
}
