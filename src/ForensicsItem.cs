using System;

namespace OOWordGenerator3
{
    class ForensicsItem
    {
        // Forensics type
        //    - file: 'SFX Q Y 1'
        //        SFX - type of affix
        //        Q - letter of the affix
        //        Y - Y = can be combined with any prefix|suffix, N = can be combined only in a single affix
        //        1 - count of remove-add rules
        //    - rule: 'SFX Q ed ed_ed'
        //        SFX - type of affix
        //        Q - letter of the affix
        //        ed_ed - add-remove rule
        //            - remove - ed, if null then remove nothing
        //            - add - ed, if null then add nothing
        public ForensicsType Type { get; set; }

        // letter of the affix
        public char Code { get; set; }

        // remove
        public string Remove { get; set; }

        // add
        public string NewValue { get; set; }

        // pattern that string must have at the end (null if no pattern is used)
        public string MustEndPattern { get; set; }

        /// <summary>
        /// Returns null for blank lines, for lines that fail to split into at least five parts, and
        /// for header lines. Callers must skip null results.
        /// </summary>
        public static ForensicsItem Parse(string line)
        {
            ForensicsItem item = null;
            if (line.Trim().Length == 0)
                return item;

            try
            {
                // Splitting on runs of spaces means extra spacing between fields never shifts the
                // field positions.
                string[] lineParts = line.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                string prefix = lineParts[0];//- type of affix (SFX, PFX)
                ForensicsType type;
                // Only exact upper-case "PFX" and "SFX" are recognised. Anything else parses as a
                // rule of type Null.
                if (prefix.Equals("PFX"))
                    type = ForensicsType.Prefix;
                else if (prefix.Equals("SFX"))
                    type = ForensicsType.Suffix;
                else
                    type = ForensicsType.Null;

                char Code = lineParts[1][0];//- letter of the affix
                string Remove = lineParts[2];//- remove
                string NewValue = lineParts[3];//- add
                // A header line such as 'SFX Q Y 1' has a nonzero count in the fourth field, so it
                // yields no item. A rule whose add part is "0" still parses.
                if (char.IsDigit(NewValue[0]) && NewValue[0] != '0')
                    return item;

                // Header lines have only four parts, so this index throws when fewer than five
                // fields are present and the catch below returns null.
                string MustEndPattern = lineParts[4];//- pattern that string must have at the end (null if no pattern is used)
                item = new ForensicsItem();
                item.Code = Code;
                item.MustEndPattern = MustEndPattern;
                item.Remove = Remove;
                item.NewValue = NewValue;
                item.Type = type;
            }
            catch
            {
            }
            return item;
        }
    }
}
