/*
 * Supplies two string comparers: one puts longer strings first, and the other orders strings by
 * the number that Utils.Compare builds from their character codes.
 */
using System.Collections.Generic;

namespace OOWordGenerator3
{
    public class ComparerByLen : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return y.Length - x.Length;
        }
    }

    public class Comparer2 : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return Utils.Compare(x, y);
        }
    }

    class MyList : List<string>
    {

    }
}
