/*
 * Runs a word-generation pipeline from the command line. Main turns switches into Params, defaults
 * the output folder to the current directory, opens log.txt there and calls Generate. Generate has
 * WordGenerator load affix rules and a dictionary, expand the base words, save the full list to
 * COMPLETE.txt, separate the words and save the result. Write and WriteLine echo each message to
 * the console and to a shared static log writer.
 */
using System;
using System.IO;

namespace OOWordGenerator3
{
    class Program
    {
        static void Main(string[] args)
        {
            Program prog = new Program();

            Params pars = parseParams(args);
            if (pars.outFolder == null || pars.outFolder == string.Empty)
                pars.outFolder = Environment.CurrentDirectory + "\\";

            // The log must be opened before Generate, since Write and WriteLine write to sw.
            // outFolder already ends with a backslash at this point.
            sw = new StreamWriter(pars.outFolder + "log.txt");

            prog.Generate(pars);

            sw.Close();
        }

        private static StreamWriter sw = null;

        public static void Write(string s)
        {
            Console.Write(s);
            sw.Write(s);
        }

        public static void WriteLine(string s)
        {
            Console.WriteLine(s);
            sw.WriteLine(s);
        }

        /// <summary>
        /// Matches four switches by prefix and ignores any other argument, so a missing switch
        /// leaves its field at 0 or null. A trailing quote is stripped for every switch except
        /// /limit, which reads the raw argument, so int.Parse throws on a quoted limit. For
        /// example, /outFolder:C:\out" becomes C:\out and then C:\out\.
        /// </summary>
        static Params parseParams(string[] args)
        {
            Params pars = new Params();
            foreach (string arg in args)
            {
                string value = arg;
                if (value.EndsWith("\""))
                    value = arg.Substring(0, arg.Length - 1);

                //command
                if (arg.StartsWith("/limit:"))
                {
                    value = arg.Replace("/limit:", string.Empty);
                    pars.limit = int.Parse(value);
                }

                if (arg.StartsWith("/affFile:"))
                {
                    pars.affFile = value.Replace("/affFile:", string.Empty);
                }

                if (arg.StartsWith("/dicFile:"))
                {
                    pars.dicFile = value.Replace("/dicFile:", string.Empty);
                }

                if (arg.StartsWith("/outFolder:"))
                {
                    pars.outFolder = value.Replace("/outFolder:", string.Empty);
                    if(!pars.outFolder.EndsWith("\\"))
                        pars.outFolder += "\\";
                }
            }
            return pars;
        }

        public void Generate(Params pars)
        {
            WordGenerator wg = new WordGenerator();
            wg.LimitForBaseWord = pars.limit;

            wg.LoadFis(pars.affFile);
            wg.LoadWords(pars.dicFile, true);

            wg.GenerateAllCompleteWords();

            // Drops the trailing backslash and joins with one, so C:\out\ gives
            // C:\out\COMPLETE.txt.
            string outFile = string.Format("{0}\\{1}", pars.outFolder.Substring(0, pars.outFolder.Length - 1), "COMPLETE.txt");
            wg.SaveCompleteWords(outFile);

            wg.StartWordSeparation();

            wg.SaveResult(pars.outFolder);
        }

        /// <summary>
        /// Runs the same pipeline against fixed paths with limit 8, creating the output directory
        /// if it is missing.
        /// </summary>
        public void Generate()
        {
            string env = "CzechPack";

            string aff_fileName = "cs_CZ.aff";
            string dic_fileName = "cs_CZ.dic";

            WordGenerator word_generator = new WordGenerator();

            word_generator.LimitForBaseWord = 8;


            string log = "c:\\Temporary Files\\" + env + "\\Complete" + word_generator.LimitForBaseWord + ".txt";

            word_generator.LoadFis("c:\\Temporary Files\\" + env + "\\" + aff_fileName);
            word_generator.LoadWords("c:\\Temporary Files\\" + env + "\\" + dic_fileName, true);

            word_generator.GenerateAllCompleteWords();

            word_generator.SaveCompleteWords(log);

            word_generator.StartWordSeparation();

            string outDir = "c:\\Temporary Files\\" + env + "\\Android7\\" + word_generator.LimitForBaseWord + "\\";
            if (!System.IO.Directory.Exists(outDir))
                System.IO.Directory.CreateDirectory(outDir);

            word_generator.SaveResult(outDir);
        }
    }

    /// <summary>
    /// Settings filled by parseParams; limit becomes LimitForBaseWord.
    /// </summary>
    struct Params
    {
        public int limit;
        public string affFile;
        public string dicFile;
        public string logFile;
        public string outFolder;
    }
}
