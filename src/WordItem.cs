/*
 * Parses a line of the form word/flags into a word and its flag characters. Only the first slash
 * splits, so "a/b/c" gives word "a" and codes "b/c". A line without a slash gets empty codes, and
 * a blank or whitespace-only line gives null.
 */
using System;

namespace OOWordGenerator3
{
    public class WordItem
    {
        public string Word { get; set; }
        public string Codes { get; set; }

        public static WordItem Parse(string line)
        {
            line = line.Trim();
            WordItem item = null;
            if (line.Length == 0)
                return item;

            try
            {
                string[] pars = line.Split(new char[] { '/' }, 2);
                item = new WordItem();
                item.Word = pars[0];
                if (pars.Length == 2)
                    item.Codes = pars[1];
                else
                    item.Codes = string.Empty;
            }
            catch
            {

            }

            return item;
        }
    }
}
