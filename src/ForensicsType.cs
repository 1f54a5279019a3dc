/*
 * Classifies a parsed affix rule as prefix, suffix or unrecognized (Null).
 */
namespace OOWordGenerator3
{
    public enum ForensicsType
    {
        Null = 0,
        Prefix = 1,
        Suffix = 2,
    }
}
