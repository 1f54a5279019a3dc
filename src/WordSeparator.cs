/*
 * Compresses a word list into entries of the form stem;suffixGroupId;isWord, plus a numbered list
 * of comma-joined suffix groups. Start splits the words by first character and passes each sorted
 * group to GetPrefixed. GetPrefixed collects the remaining words that extend the current word and
 * turns each such family into stem entries through opravaNaStejnyProc and its helpers. When a word
 * has too few extensions, it recurses on a stem one character shorter. addSuffix stores each
 * distinct group once in Suffixy, and checkDupl merges entries that share a stem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OOWordGenerator3
{
    class WordSeparator
    {
        /// <summary>
        /// The full word list passed to the constructor. jeSlovo checks membership against it to
        /// set the isWord flag.
        /// </summary>
        DistinctList<string> data;

        /// <summary>
        /// Distinct suffix groups in the order first seen. An entry's group id is the group's
        /// position here plus one, and 0 means no group.
        /// </summary>
        DistinctList<string> Suffixy = new DistinctList<string>();
        DistinctList<string> Result = new DistinctList<string>();

        Comparer2 comparer = new Comparer2();
        /// <summary>
        /// The current GetPrefixed recursion depth. Recursion is allowed only below depth 3, and
        /// progress is drawn only at depth 1.
        /// </summary>
        int hloubkaStacku = 0;

        List<string> pripony = new List<string>(new string[] {

"čnost",
"ažen",
"vost",
"rlat",
"tost",
"rost",
"nost",
"lost",
"kost",
"post",
"irín",
"itost",
"vnost",
"žnost",

"ade",
"adl",
"adn",
"áte",
"cen",
"čat",
"čen",
"čil",
"čít",
"eče",
"ekl",
"eko",
"etl",
"ere",
"ese",
"ete",
"eze",
"éov",
"ikl",
"iál",
"jíc",
"len",
"mid",
"ním",
"ost",
"pan",
"rsk",
"rán",
"rčí",
"šen",
"šíd",
"sen",
"tou",
"ťat",
"tra",
"vár",
"viš",
"vné",
"vne",
"ykl",
"véd",
"vaj",
"voj",
"zén",
"zen",
"žen",
"zám",
"zák",
"zor",
"zem",
"zní",

"ab",
"áč",
"ač",
"ad",
"ád",
"aď",
"aj",
"al",
"ál",
"am",
"ám",
"án",
"an",
"ap",
"aň",
"aš",
"ař",
"ář",
"ár",
"at",
"ať",
"av",
"až",
"áž",
"cí",
"ec",
"eč",
"ed",
"eď",
"ej",
"ek",
"el",
"en",
"er",
"es",
"et",
"eť",
"ez",
"én",
"ěd",
"ěj",
"ěl",
"ěn",
"ět",
"ěz",
"ém",
"fk",
"hl",
"ib",
"ič",
"id",
"iď",
"ij",
"ik",
"il",
"im",
"in",
"iň",
"iř",
"is",
"iš",
"it",
"iť",
"iv",
"iž",
"ix",
"ji",
"jí",
"ov",
"rz",
"rs",
"te",
"tr",
"nž",
"uč",
"uj",
"uk",
"ul",
"ut",
"ůj",
"ší",
"sk",
"yl",
"yt",
"yj",
"yř",
"ým",
"ub",
"uď",
"up",
"us",
"un",
"uň",
"ur",
"uř",
"uť",
"už",
"ůž",
"uz",
"ůz",
"úz",
"vý",
"vá",
"xi",
"ýř",
"yk",
"zm",
"že",
"zá",
"d",
"c",
"í",
"j",
"k",
"l",
"m",
"n",
"ň",
"o",
"ř",
"š",
"ť",
"ž"
});

        public WordSeparator(DistinctList<string> data)
        {
            this.data = data;
        }

        public void Start()
        {
            // Every word must be non-empty, because each one contributes its first character as a
            // group key.
            List<string> prefixy = GetDistinctPrefixes(data, 1);
            DistinctList<string> data2 = new DistinctList<string>();
            foreach (var prefix in prefixy)
            {
                Program.Write(string.Format("[GenWordSeparator] Prefix:{0}, ", prefix));
                List<string> subListData = GetSubList(data, prefix);
                List<string> prefixed = GetPrefixed(subListData);
                data2.AddRange(prefixed);

                float pomer = (float)prefixed.Count / (float)subListData.Count;
                Program.WriteLine(string.Format("PocetKompr:{0,6}, PocetPlny:{1,6}, Pomer:{2:0.##}", prefixed.Count, subListData.Count, pomer));
            }


            // Replaces the previous output. Suffixy is not cleared, so a second Start keeps the
            // earlier groups and their ids.
            Result = data2;
        }

        public List<string> GetData()
        {
            return Result;
        }

        public List<string> GetSuffixes()
        {
            return Suffixy;
        }

        /// <summary>
        /// Works on a copy, so the caller's list is left unchanged. Returns lines of the form
        /// stem;suffixId;isWord.
        /// </summary>
        private List<string> GetPrefixed(List<string> data)
        {
            hloubkaStacku++;
            List<string> copyData = new List<string>(data);
            List<string> result = new List<string>();

            int left = Console.CursorLeft;
            int counter = 0;

            while (copyData.Count > 0)
            {
                string word = copyData[0];
                List<string> NextItems = copyData.Where(q => q.StartsWith(word) && !q.Equals(word)).ToList();


                // At the top level, the remaining count is redrawn every 50 words in the same
                // console columns, after ten spaces blank the old value.
                if (counter % 50 == 0 && hloubkaStacku == 1)
                {
                    Console.SetCursorPosition(left, Console.CursorTop);
                    Console.Write("          ");
                    Console.SetCursorPosition(left, Console.CursorTop);
                    Console.Write(copyData.Count);
                    Console.SetCursorPosition(left, Console.CursorTop);
                }

                // With fewer than two extensions, a stem one character shorter is tried. If 5 to
                // 24 words extend it and the depth allows, that family is handled recursively with
                // the shorter stem at its head and then removed here. Otherwise the word is
                // written alone as word;0;1.
                if (NextItems.Count < 2)
                {
                    string subWord = word.Substring(0, word.Length - 1);
                    List<string> Next2 = copyData.Where(q => q.StartsWith(subWord) && !q.Equals(subWord)).ToList();
                    if (Next2.Count > 4 && Next2.Count < 25 && hloubkaStacku < 3)
                    {
                        Next2.Insert(0, subWord);
                        List<string> NextItemsSorted = GetPrefixed(Next2);
                        result.AddRange(NextItemsSorted);
                        DeleteFromList(copyData, Next2);
                    }
                    else
                    {
                        copyData.Remove(word);
                        result.Add(word + ";0;1");
                    }
                }
                else if (NextItems.Count > 25)
                {
                    // More than 25 extensions: the word is written alone, and its extensions stay
                    // in the list to be handled later as words of their own.
                    result.Add(word + ";0;1");
                }
                else
                {
                    List<string> Result2 = new List<string>();
                    // With 2 to 25 extensions, the family is compressed and its members are
                    // removed. The word itself gets a separate entry only when it is in the full
                    // list.
                    opravaNaStejnyProc(word, Result2, NextItems);

                    result.AddRange(Result2);
                    DeleteFromList(copyData, NextItems);

                    if (jeSlovo(word).Equals("1"))
                        result.Add(word + ";0;1");
                }

                copyData.Remove(word);
                counter++;
            }

            hloubkaStacku--;
            // Exact duplicate lines are dropped first, and checkDupl then merges lines that share
            // a stem.
            return checkDupl(result.Distinct().ToList());
        }

        private List<string> checkDupl(List<string> data)
        {
            // Keyed by stem. Of two entries for one stem, exactly one may carry a suffix id, and
            // that id is kept. isWord becomes 1 if either entry has 1, so "dom;0;1" and "dom;3;0"
            // give "dom;3;1". Ids that are both zero or both nonzero throw.
            Dictionary<string, Polozka> dynList = new Dictionary<string, Polozka>();
            foreach (string zaznamSlovo in data)
            {
                string[] sa = zaznamSlovo.Split(';');
                Polozka polozka = new Polozka();
                polozka.zaklad = sa[0];
                polozka.idSuffix = Convert.ToInt32(sa[1]);
                polozka.isWord = Convert.ToInt32(sa[2]);
                if (!dynList.ContainsKey(polozka.zaklad))
                {
                    dynList.Add(polozka.zaklad, polozka);
                }
                else
                {
                    Polozka polozkaExist = dynList[polozka.zaklad];
                    if (polozkaExist.idSuffix > 0 && polozka.idSuffix == 0)
                    {

                    }
                    else if (polozkaExist.idSuffix == 0 && polozka.idSuffix > 0)
                    {
                        // Polozka is a class, so changing the stored instance updates the
                        // dictionary's entry in place.
                        polozkaExist.idSuffix = polozka.idSuffix;
                    }
                    else
                        throw new Exception("Chyba");

                    if (polozkaExist.isWord == 0 && polozka.isWord == 1)
                    {
                        polozkaExist.isWord = polozka.isWord;
                    }
                }
            }

            List<string> result = new List<string>();
            foreach (string klic in dynList.Keys)
            {
                Polozka item = dynList[klic];
                result.Add(string.Format("{0};{1};{2}", item.zaklad, item.idSuffix, item.isWord));
            }
            return result;
        }

        private void DeleteFromList(List<string> deleteFrom, List<string> toDelete)
        {
            foreach (var word in toDelete)
                deleteFrom.Remove(word);
        }

        private int opravaNaStejnyProc(string word, List<string> result, List<string> dalsi)
        {
            int currentSufIndex = 0;

            int org = dalsi.Count;

            ////OPRAVA V PRIPADE, KDYZ NEJSOU VSECHNA NASLEDUJICI SLOVA STEJNA
            int fx = OpravaProShodneZnakyVeVsechDalsich(word, dalsi);
            // When every extension shares more than one character past the word, one entry is
            // built on that longer shared stem. For example, "pra" with "pracovat" and "pracovny"
            // shares "cov", which is 3 characters.
            if (fx > 1)
            {
                List<string> fxResult = getOpravenyNaStejnyZacatekSufixu(word, fx, dalsi);
                result.AddRange(fxResult);
            }
            else
            {
                List<string> suffixesList = new List<string>();
                // Otherwise the remainders are gathered, so "dom" with "doma", "domek" and "domy"
                // gives "a,ek,y". Frequent leading pieces of these remainders are then tried as
                // sub-stems, longest first.
                string suffixes = GetSuffixes(word, dalsi, suffixesList);

                List<string> ZnameSufixy = GetZnameSufy(word, suffixes);
                if (ZnameSufixy.Count > 0)
                {
                    foreach (string sufix in ZnameSufixy)
                    {
                        if (dalsi.Count == 0)
                            return org;

                        // Each sub-stem that has remainders gets its own entry, and its extensions
                        // leave dalsi. Shorter sub-stems and the word's own entry therefore see
                        // only what is left, and the loop returns early once dalsi is empty.
                        string nextWord = word + sufix;
                        string nextSuffixes = GetSuffixes(nextWord, dalsi, null);
                        if (!string.IsNullOrEmpty(nextSuffixes))
                        {
                            // A single remainder is folded into the stem with id 0. For example,
                            // sub-stem "domk" with only "domku" becomes the entry "domku;0;…".
                            currentSufIndex = addSuffix(nextSuffixes);
                            if (currentSufIndex == -1)
                            {
                                nextWord = nextWord + nextSuffixes;
                                currentSufIndex = 0;
                            }

                            result.Add(string.Format("{0};{1};{2}", nextWord, currentSufIndex, jeSlovo(nextWord)));
                            dalsi = dalsi.Where(a => !a.StartsWith(nextWord)).ToList();
                        }
                    }
                }

                // The word's entry takes whatever remainders are left. With none left, addSuffix
                // returns 0 and the entry has no group.
                suffixes = GetSuffixes(word, dalsi, null);
                currentSufIndex = addSuffix(suffixes);
                if (currentSufIndex == -1)
                {
                    word = word + suffixes;
                    currentSufIndex = 0;
                }

                result.Add(string.Format("{0};{1};{2}", word, currentSufIndex, jeSlovo(word)));


            }

            return org;
        }

        /// <summary>
        /// Returns leading pieces shared by many remainders, longest first. Fewer than 10
        /// remainders give an empty list.
        /// </summary>
        public List<string> GetZnameSufy(string word, string suffixes)
        {
            List<string> sufy = new List<string>(suffixes.Split(','));
            DistinctList<string> ZnameSufy = new DistinctList<string>();

            if (sufy.Count < 10)
                return ZnameSufy;

            List<Info> result = new List<Info>();
            foreach (var sufyItem in sufy)
            {
                for (int i = 0; i < sufyItem.Length; i++)
                {
                    Info inf = new Info();
                    inf.suffix = sufyItem.Substring(0, sufyItem.Length - i);

                    if (inf.suffix.Length == 0)
                        continue;

                    // Every non-empty leading piece of every remainder is counted against all
                    // remainders, so "ovi" yields "ovi", "ov" and "o".
                    inf.cetnost = sufy.Count(q => q.StartsWith(inf.suffix));

                    result.Add(inf);
                }
            }


            foreach (Info item in result)
            {
                float proc = ((float)item.cetnost / (float)sufy.Count);
                // Under 20 remainders, a piece of length 3 or more needs over 20%, length 2 over
                // 25%, and length 1 over 50%. From 20 remainders on, the thresholds are at least
                // 8%, at least 16%, and over 20%. For example, 4 of 12 starting with "ov" is 0.33,
                // so "ov" is kept.
                if (sufy.Count < 20)
                {

                    if (item.suffix.Length > 2 && proc > 0.2F)
                        ZnameSufy.Add(item.suffix);
                    else if (item.suffix.Length == 2 && proc > 0.25F)
                        ZnameSufy.Add(item.suffix);
                    else if (item.suffix.Length == 1 && proc > 0.5F)
                        ZnameSufy.Add(item.suffix);
                }
                else
                {
                    if (item.suffix.Length > 2 && proc >= 0.08F)
                        ZnameSufy.Add(item.suffix);
                    else if (item.suffix.Length == 2 && proc >= 0.16F)
                        ZnameSufy.Add(item.suffix);
                    else if (item.suffix.Length == 1 && proc > 0.2F)
                        ZnameSufy.Add(item.suffix);
                }
            }

            ZnameSufy.Sort(new ComparerByLen());

            return ZnameSufy;
        }

        public List<string> GetZnameSufyXA(string word, string suffixes)
        {
            List<string> sufy = new List<string>(suffixes.Split(','));
            List<string> zname = new List<string>();
            foreach (string suf in pripony)
            {
                int pocPritp = sufy.Count(a => a.StartsWith(suf));
                if (pocPritp > 3)
                    zname.Add(suf);
            }

            return zname;
        }

        private string transformSufy(List<string> sufy)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string suffixItem in sufy)
            {
                sb.Append(suffixItem + ",");
            }

            return sb.ToString(0, sb.Length - 1);
        }




        private string jeSlovo(string slovo)
        {
            string result = "0";

            if (data.Contains(slovo))
                result = "1";

            return result;
        }

        /// <summary>
        /// Maps a comma-joined remainder group to an id. Empty gives 0, and a single remainder
        /// gives -1 so the caller appends it to the stem. Any other group is stored once in Suffixy
        /// and gets its 1-based position. Groups match only as exact strings, so "a,e" and "e,a"
        /// get different ids.
        /// </summary>
        private int addSuffix(string sufy)
        {
            if (string.IsNullOrEmpty(sufy))
                return 0;

            if (sufy.IndexOf(',') == -1)
                return -1;

            if (!Suffixy.Contains(sufy))
                Suffixy.Add(sufy);

            int sufIndex = Suffixy.IndexOf(sufy) + 1;

            return sufIndex;
        }

        /// <summary>
        /// Splits the extensions by their prefix of the base word's length plus delka and writes
        /// one entry for each distinct prefix, and one more for a prefix that is a word and takes
        /// a lone suffix.
        /// </summary>
        private List<string> getOpravenyNaStejnyZacatekSufixu(string zakladniSlovo, int delka, List<string> dalsi)
        {
            // The caller passes the length from OpravaProShodneZnakyVeVsechDalsich, so every
            // extension shares this prefix and the loop runs once with the longer stem.
            List<string> prefixes = GetDistinctPrefixes(dalsi, zakladniSlovo.Length + delka);
            List<string> result = new List<string>();

            foreach (string prefix in prefixes)
            {
                List<string> nextItems = dalsi.Where(q => q.StartsWith(prefix) && !q.Equals(prefix)).ToList();

                string word = prefix;
                int currentIndex = 0;
                if (nextItems.Count != 0)
                {
                    // Remainders are measured from the longer stem, so "pracov" with "pracovat"
                    // and "pracovny" gives "at,ny".
                    string suffixes = GetSuffixes(word, nextItems);
                    currentIndex = addSuffix(suffixes);

                    if (currentIndex == -1)
                    {
                        // A prefix that is itself a word keeps an entry of its own.
                        if (jeSlovo(word).Equals("1"))
                            result.Add(word + ";0;1");
                        word = word + suffixes;
                        currentIndex = 0;
                    }

                }

                // Tested after any single remainder was folded in, so the flag refers to the final
                // stem.
                string isWord = "0";
                if (data.Contains(word))
                {
                    isWord = "1";
                }

                result.Add(word + ";" + currentIndex + ";" + isWord);
            }

            return result;
        }

        private int OpravaProShodneZnakyVeVsechDalsich(string word, List<string> dalsi)
        {
            // Grows a prefix from one character past the word up to the shortest extension's
            // length, as long as all extensions agree. Returns how many characters past the word
            // they share: "pra" with "pracovat" and "pracovny" agrees up to "pracov" and returns
            // 3. A result of 0 means not even the next character is shared.
            int maximalni_delka = dalsi.Select(q => q.Length).Min();
            int mozna_delka = 0;
            for (int i = word.Length + 1; i <= maximalni_delka; i++)
            {
                List<string> prefixes = GetDistinctPrefixes(dalsi, i);
                if (prefixes.Count == 1)
                    mozna_delka = i;
                else
                    break;
            }

            if (mozna_delka > 0)
                return mozna_delka - word.Length;
            else
                return mozna_delka;
        }

        private string GetSuffixes(string word, List<string> nasledujiciSlova, List<string> suffy = null)
        {
            // Remainders keep list order, and exact matches of word are skipped. When suffy is
            // given, the pieces are also appended to it. No match returns an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (string s in nasledujiciSlova)
            {
                if (s.StartsWith(word))
                {
                    string nonWord = s.Substring(word.Length);

                    if (nonWord.Length > 0)
                        sb.Append(nonWord + ",");
                }
            }

            if (sb.Length == 0)
                return string.Empty;

            string result = sb.ToString(0, sb.Length - 1);

            if (suffy != null)
                suffy.AddRange(result.Split(','));

            return result;
        }

        private List<string> GetDistinctPrefixes(List<string> data, int len)
        {
            // Every string must have at least len characters, or Substring throws. The prefixes
            // are sorted with the default culture-aware comparer.
            List<string> prefixy = data.Select(q => q.Substring(0, len)).Distinct().ToList();
            prefixy.Sort();

            return prefixy;
        }

        private List<string> GetSubList(List<string> data, string prefix)
        {
            List<string> ss = data.Where(q => q.StartsWith(prefix, StringComparison.InvariantCulture)
                                    ).ToList<string>();
            ss.Sort();
            return ss;
        }

        public struct Info
        {
            public string suffix { get; set; }
            public int cetnost { get; set; }
        }

        /// <summary>
        /// One merged entry: the stem, its suffix group id (0 for none) and a word flag of 0 or 1.
        /// </summary>
        private class Polozka
        {
            public string zaklad = string.Empty;
            public int idSuffix = 0;
            public int isWord = 0;
        }
    }
}
