/*
 * Builds the full set of word forms from base words and affix rules, then passes them to
 * WordSeparator for compression. LoadWords fills the base words and LoadFis fills the rules. Start
 * runs GenerateAllCompleteWords and then StartWordSeparation. GenerateAllCompleteWords expands
 * each base word through every rule whose code is among its flags and whose pattern fits.
 * SaveResult reads from the separator that StartWordSeparation creates, so it must run after
 * Start. LoadCompleteWords and SaveCompleteWords read and write the generated list as plain lines,
 * one word per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace OOWordGenerator3
{
    public class WordGenerator
    {
        WordSeparator wordSeparator;

        /// <summary>
        /// A base word longer than this many characters is skipped entirely. Not even the base word
        /// itself reaches the output.
        /// </summary>
        public int LimitForBaseWord { get; set; }

        List<ForensicsItem> ForensicItems = new List<ForensicsItem>();
        List<WordItem> BaseWords = new List<WordItem>();
        /// <summary>
        /// Receives every generated form and is sorted after generation or loading. WordSeparator
        /// keeps a reference to this same list rather than a copy.
        /// </summary>
        DistinctList<string> AllCompleteWords = new DistinctList<string>();

        public WordGenerator()
        {
            LimitForBaseWord = 99;
        }

        public void Start()
        {
            GenerateAllCompleteWords();
            StartWordSeparation();
        }

        public void StartWordSeparation()
        {
            wordSeparator = new WordSeparator(AllCompleteWords);
            wordSeparator.Start();
        }

        public void LoadCompleteWords(string fileName)
        {
            // Uses StreamReader's default encoding detection, unlike the two loaders below, which
            // read ISO 8859-2.
            StreamReader reader = new StreamReader(fileName);
            do
            {
                string line = reader.ReadLine();
                AllCompleteWords.Add(line);
            }
            while (!reader.EndOfStream);

            reader.Close();
            AllCompleteWords.Sort();
        }

        public void SaveCompleteWords(string fileName)
        {
            Write(fileName, AllCompleteWords);
        }


        public void GenerateAllCompleteWords()
        {
            int counter = 0;
            // The counter advances for every base word, including skipped long ones. A progress
            // line therefore appears at base words 0, 1000, 2000 and so on, showing the count in
            // thousands and the current base word.
            foreach (WordItem BaseWord in BaseWords)
            {
                if (BaseWord.Word.Length <= LimitForBaseWord)
                {
                    List<string> result = GetWords(BaseWord);
                    AllCompleteWords.AddRange(result);
                }

                if (counter % 1000 == 0)
                {
                    Program.WriteLine(string.Format("[GenACompWords] Counter: {0,3}K, Slov:{1,4}, Prefix: {2}",
                        counter / 1000,
                        AllCompleteWords.Count,
                        BaseWord.Word));
                }

                counter++;
            }

            AllCompleteWords.Sort();
        }

        /// <summary>
        /// A rule applies when its code is among the word's flags and its MustEndPattern matches
        /// the end of the word (its start, for a prefix rule) with the same character length.
        /// </summary>
        private List<ForensicsItem> GetPossibleFIs(WordItem wordItem)
        {
            List<ForensicsItem> result = new List<ForensicsItem>();

            // A rule is collected once per matching flag character, so a flag repeated in Codes
            // yields the same rule twice. GetWords later drops the duplicate word this produces.
            foreach (char c in wordItem.Codes)
            {
                Func<ForensicsItem, bool> nactiFI = fi =>
                {
                    if (fi.Code.Equals(c))
                    {
                        Regex regex = new Regex(fi.MustEndPattern);
                        // Only the pattern's character count of the word is tested. For example,
                        // the pattern "[aeiou]k" counts 2, so a suffix rule tests "trak" as "ak".
                        // A prefix rule takes the start of the word instead, clipped to the word's
                        // length.
                        string ends = fi.Type == ForensicsType.Prefix
                            ? wordItem.Word.Substring(0, Math.Min(wordItem.Word.Length, GetCount(fi.MustEndPattern)))
                            : GetEndOfWord(wordItem.Word, fi.MustEndPattern);
                        Match match = regex.Match(ends);

                        if (match.Success)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                };

                result.AddRange(ForensicItems.Where(nactiFI));
            }

            return result;
        }

        private List<string> GetWords(WordItem baseWordItem)
        {
            List<string> result = new List<string>();
            List<ForensicsItem> foris = GetPossibleFIs(baseWordItem);

            // The base word always comes first. Rule outputs follow in rule order, skipping null
            // results and words already listed.
            result.Add(baseWordItem.Word);
            string word;
            foreach (ForensicsItem fi in foris)
            {
                word = GenerateWordNormal(baseWordItem, fi);
                if (word != null && !result.Contains(word))
                    result.Add(word);
            }

            return result;
        }

        private string GenerateWordNormal(WordItem wi, ForensicsItem fi)
        {
            try
            {
                string word = wi.Word;

                // The text "0" means nothing is removed. When Remove does not match the word's end
                // (or start, for a prefix rule), the rule gives no word.
                if (!fi.Remove.Equals("0"))
                    word = GetBaseWordToAppendNewValue(word, fi);

                if (word == null)
                    return null;

                // A NewValue of "0" likewise adds nothing. Suffix rules append and prefix rules
                // prepend. For example, "rosa" with Remove "a" and NewValue "y" becomes "ros" and
                // then "rosy".
                if (fi.Type == ForensicsType.Suffix)
                {
                    if (fi.NewValue != "0")
                        word += fi.NewValue;
                }
                else
                {
                    if (fi.NewValue != "0")
                        word = fi.NewValue + word;
                }

                return word;
            }
            catch
            {
                throw;
            }
        }

        private string GetBaseWordToAppendNewValue(string word, ForensicsItem fi)
        {
            // Returns null when the word does not end with Remove, or for a prefix rule does not
            // start with it. These are the culture-sensitive forms of string StartsWith and
            // EndsWith.
            string result = null;
            if (fi.Type == ForensicsType.Prefix)
            {
                if (word.StartsWith(fi.Remove))
                {
                    result = word.Substring(fi.Remove.Length);
                }
            }
            else
            {
                if (word.EndsWith(fi.Remove))
                {
                    result = word.Substring(0, word.Length - fi.Remove.Length);
                }
            }

            return result;
        }

        private string GetEndOfWord(string word, string pattern)
        {
            try
            {
                // Returns the last N characters, where N is the pattern's character count, or the
                // whole word when it has no more than N characters. For example, "domek" with the
                // pattern "[^e]k" (count 2) gives "ek".
                int length = GetCount(pattern);

                int len = word.Length - length;
                if (len > 0)
                    return word.Substring(word.Length - length);

                return word;
            }
            catch
            {
                return word;
            }
        }

        /// <summary>
        /// Counts how many characters a simple pattern matches. Each bracketed class counts as one,
        /// and every other character counts as one, so "[aeo]st" gives 3. Escapes, dots and
        /// quantifiers are counted as ordinary characters.
        /// </summary>
        private int GetCount(string pattern)
        {
            bool inzavorkach = false;
            int counter = 0;

            foreach (char c in pattern)
            {
                switch (c)
                {
                    case '[':
                        inzavorkach = true;
                        break;

                    case ']':
                        inzavorkach = false;
                        counter++;
                        break;

                    default:
                        if (!inzavorkach)
                            counter++;
                        break;
                }
            }
            return counter;
        }

        public void LoadFis(string FileName)
        {
            StreamReader reader = null;
            try
            {
                // Rule files are read as ISO 8859-2 and their first two lines are skipped. Lines
                // that ForensicsItem.Parse turns into null are ignored.
                Encoding encoding = Encoding.GetEncoding("ISO8859-2");
                reader = new StreamReader(FileName, encoding);
                reader.ReadLine();
                reader.ReadLine();

                do
                {
                    string line = reader.ReadLine();
                    ForensicsItem fi = ForensicsItem.Parse(line);

                    if (fi != null)
                        ForensicItems.Add(fi);
                }
                while (!reader.EndOfStream);

                reader.Close();
            }
            catch (Exception exp)
            {
                // Any error is printed and ends loading, and rules read before it stay in the
                // list.
                Program.WriteLine(exp.Message);
                if (reader != null)
                    reader.Close();
            }
        }

        public void LoadWords(string FileName, bool skipUpperCaseFirstLetter = true)
        {
            StreamReader reader = null;
            try
            {
                Encoding encoding = Encoding.GetEncoding("ISO8859-2");
                reader = new StreamReader(FileName, encoding);
                // The first line (the word count) is skipped. Words with an upper-case first
                // letter are skipped when skipUpperCaseFirstLetter is set.
                reader.ReadLine();

                do
                {
                    string line = reader.ReadLine();
                    // An empty line makes line[0] throw. The catch below then prints the message
                    // and stops loading, and words read so far stay. The continue still checks
                    // EndOfStream, as in any do-while loop.
                    char firstLetter = line[0];
                    if (skipUpperCaseFirstLetter && char.IsUpper(firstLetter))
                        continue;

                    WordItem wi = WordItem.Parse(line);

                    if (wi != null)
                        BaseWords.Add(wi);
                }
                while (!reader.EndOfStream);

                reader.Close();
            }
            catch (Exception ex)
            {
                Program.WriteLine(ex.Message);
                if (reader != null)
                    reader.Close();
            }
        }

        public void SaveResult(string folder)
        {
            // File names are joined to folder directly, so folder must end with a path separator.
            // list.txt receives the separator's entries. suffy.txt receives its suffix groups
            // numbered from 1, which matches the ids inside the entries.
            string list = folder + "list.txt";
            string suffFile = folder + "suffy.txt";
            Write(list, wordSeparator.GetData());
            WriteWithIndexes(suffFile, wordSeparator.GetSuffixes());
        }

        private void Write(string fileName, List<string> data)
        {
            StreamWriter writer = new StreamWriter(fileName);
            foreach (string line in data)
            {
                writer.WriteLine(line);
            }
            writer.Close();
        }

        private void WriteWithIndexes(string fileName, List<string> data)
        {
            StreamWriter writer = new StreamWriter(fileName);
            for (int i = 0; i < data.Count; i++)
            {
                writer.WriteLine(string.Format("{0};{1}", i + 1, data[i]));
            }
            writer.Close();
        }
    }
}
