/*
 * Runs the generator's entry point on small sample rule and dictionary files and checks the text
 * files it writes. Each run gets its own fresh output folder, and each test then reads back
 * COMPLETE.txt, list.txt, suffy.txt or log.txt from that folder.
 */
using System;
using System.IO;
using Xunit;

namespace OOWordGenerator3.Tests
{
    /// <summary>
    /// Runs the program as users start it. Program keeps its log writer in a static field, so
    /// these tests share one collection and never run at the same time.
    /// </summary>
    [Collection("Main")]
    public class ProgramTests
    {
        /// <summary>
        /// Sample inputs are looked up in a data folder beside the test assembly, so they must be
        /// copied to the build output.
        /// </summary>
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        static string Run(string affFile)
        {
            // A new GUID-named folder per run keeps one test's outputs from being read by another.
            string outFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(outFolder);
            string[] args = {
                "/limit:8",
                "/affFile:" + affFile,
                "/dicFile:" + Path.Combine(Data, "sample.dic"),
                "/outFolder:" + outFolder,
            };
            // The argument array is wrapped in an object array so reflection passes it as the
            // single string[] parameter; null is the target because the entry point is static.
            typeof(WordGenerator).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return outFolder;
        }

        static string[] Read(string folder, string fileName)
        {
            return File.ReadAllLines(Path.Combine(folder, fileName));
        }

        [Fact]
        public void CompleteHoldsEveryFormOfTheLowercaseWordsWithinTheLimit()
        {
            string folder = Run(Path.Combine(Data, "sample.aff"));

            // Base words appear together with every form their rules produce, such as kočka with
            // the endings ami, ou, u and y, and nemalý from a prefix.
            Assert.Equal(new[] {
                "dub", "dubem", "dubu", "duby", "dům",
                "kočka", "kočkami", "kočkou", "kočku", "kočky",
                "les", "lesní", "lesník", "malý", "nemalý", "to", "tom", "toto",
            }, Read(folder, "COMPLETE.txt"));
        }

        [Fact]
        public void ListAndSuffixesPackTheForms()
        {
            string folder = Run(Path.Combine(Data, "sample.aff"));

            // Each list line is a stem, an index into suffy.txt (0 for none) and a field that is 1
            // exactly where the stem is itself a word. For example, kočk;2;0 with group 2 rebuilds
            // kočka, kočkami, kočkou, kočku and kočky, while dub;1;1 yields dub, dubem, dubu and
            // duby.
            Assert.Equal(new[] {
                "dub;1;1", "dům;0;1", "kočk;2;0", "lesní;0;1", "lesník;0;1", "les;0;1",
                "malý;0;1", "nemalý;0;1", "to;3;1",
            }, Read(folder, "list.txt"));
            Assert.Equal(new[] { "1;em,u,y", "2;a,ami,ou,u,y", "3;m,to" }, Read(folder, "suffy.txt"));
        }

        [Fact]
        public void LogHoldsTheProgress()
        {
            string[] log = Read(Run(Path.Combine(Data, "sample.aff")), "log.txt");

            // One summary line comes first, then one line for each initial letter d, k, l, m, n
            // and t.
            Assert.Equal(7, log.Length);
            Assert.Equal("[GenACompWords] Counter:   0K, Slov:   5, Prefix: kočka", log[0]);
            // The counts match the other outputs: list.txt has 2 lines starting with d (dub, dům),
            // and COMPLETE.txt has 5 words starting with d. The ratio after Pomer is not compared.
            Assert.StartsWith("[GenWordSeparator] Prefix:d, PocetKompr:     2, PocetPlny:     5, Pomer:", log[1]);
            Assert.StartsWith("[GenWordSeparator] Prefix:k, PocetKompr:     1, PocetPlny:     5, Pomer:", log[2]);
            Assert.StartsWith("[GenWordSeparator] Prefix:l, PocetKompr:     3, PocetPlny:     3, Pomer:", log[3]);
            Assert.StartsWith("[GenWordSeparator] Prefix:m, PocetKompr:     1, PocetPlny:     1, Pomer:", log[4]);
            Assert.StartsWith("[GenWordSeparator] Prefix:n, PocetKompr:     1, PocetPlny:     1, Pomer:", log[5]);
            Assert.StartsWith("[GenWordSeparator] Prefix:t, PocetKompr:     1, PocetPlny:     3, Pomer:", log[6]);
        }

        [Fact]
        public void MissingRuleFileIsLoggedAndTheBaseWordsAreKept()
        {
            // No rule file is at this path, so no forms are derived.
            string folder = Run(Path.Combine(Data, "missing.aff"));

            Assert.Contains(Read(folder, "log.txt"), line => line.Contains("missing.aff"));
            // Only the dictionary words remain, without dubem, kočky or nemalý.
            Assert.Equal(new[] { "dub", "dům", "kočka", "les", "lesní", "lesník", "malý", "to", "tom", "toto" },
                Read(folder, "COMPLETE.txt"));
        }
    }
}
