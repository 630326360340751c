using System;

namespace MetroApp
{
    /// <summary>
    /// Natural-order key: splits the string into alternating text and digit runs, always starting
    /// with text. "a10b2" gives text ["a","b"] and numbers [10,2]; "10a" gives text ["","a"] and
    /// numbers [10].
    /// </summary>
    public class StringNum : IComparable<StringNum>
    {
        private System.Collections.Generic.List<string> _strings;
        private System.Collections.Generic.List<System.Numerics.BigInteger> _numbers;
        public StringNum(string value)
        {
            _strings = new System.Collections.Generic.List<string>();
            _numbers = new System.Collections.Generic.List<System.Numerics.BigInteger>();
            int iPos = 0;
            bool bIsNumber = false;
            // Empty input leaves both lists empty.
            while (iPos < value.Length)
            {
                int szChunk = 0;
                while (iPos + szChunk < value.Length &&
                    Char.IsDigit(value[iPos + szChunk])
                    == bIsNumber)
                {
                    szChunk++;
                }
                if (bIsNumber)
                {
                    _numbers.Add(System.Numerics.BigInteger.Parse(value.Substring(iPos, szChunk)));
                }
                else
                {
                    _strings.Add(value.Substring(iPos, szChunk));
                }
                iPos += szChunk;
                bIsNumber = !bIsNumber;
            }
        }
        /// <summary>
        /// Compares text run i, then number run i, for as many text runs as both keys have. If no
        /// difference turns up by then, the key with fewer runs sorts first, and keys with as many
        /// runs are equal. "a2" sorts before "a10" because 2 &lt; 10.
        /// </summary>
        public int CompareTo(StringNum other)
        {
            int stringIndex = 0;
            while (stringIndex < _strings.Count &&
                stringIndex < other._strings.Count)
            {
                int retVal = _strings[stringIndex].CompareTo(
                    other._strings[stringIndex]);
                if (retVal != 0) return retVal;
                if (stringIndex < _numbers.Count &&
                    stringIndex < other._numbers.Count)
                {
                    retVal = _numbers[stringIndex].CompareTo(
                        other._numbers[stringIndex]);
                    if (retVal != 0) return retVal;
                }
                stringIndex++;
            }
            return (_strings.Count + _numbers.Count).CompareTo(other._strings.Count + other._numbers.Count);
        }

    }
}
