/*
 * Compresses and restores byte arrays in the LZF format described on the class. Compress scans the
 * input with a hash table of three-byte prefixes. It emits pending literals in runs of up to 32
 * and replaces each verified repeat within the last 8192 bytes by a back reference. Decompress
 * reads control bytes and rebuilds the output from literals and from copies of its own earlier
 * bytes. Both methods are stateless, and Decompress throws InvalidDataException on truncated or
 * out-of-range input.
 */
using System;
using System.IO;

namespace FENREREN.Lib.CLZF2
{
    /// <summary>
    /// LZF compression (the small, fast LZ77 variant). The compressed data is a sequence of runs:
    /// a control byte below 32 is followed by that many plus one literal bytes; any other control
    /// byte is a back reference whose top three bits give the length minus two (7 means a
    /// further length byte follows) and whose low five bits, with the next byte, the distance
    /// minus one into the last 8 KiB of output.
    /// </summary>
    public static class CLZF2
    {
        /// <summary>
        /// HASH_SIZE is 16384 slots. MAX_LITERAL, 32, is the longest literal run, and MAX_OFFSET,
        /// 8192, is the farthest reach back. MAX_REFERENCE, 264, is the longest match: length code
        /// 7, plus an extra byte of 255, plus two, gives 264.
        /// </summary>
        private const int HASH_LOG = 14;
        private const int HASH_SIZE = 1 << HASH_LOG;
        private const int MAX_LITERAL = 1 << 5;
        private const int MAX_OFFSET = 1 << 13;
        private const int MAX_REFERENCE = (1 << 8) + (1 << 3);

        public static byte[] Compress(byte[] input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            MemoryStream output = new MemoryStream(input.Length / 2 + 16);
            // Maps a three-byte hash to the last position that hashed there, with -1 marking an
            // empty slot. Collisions are allowed, because the bytes are compared before a match is
            // used.
            int[] table = new int[HASH_SIZE];
            for (int i = 0; i < table.Length; i++)
            {
                table[i] = -1;
            }

            int literalStart = 0;
            int position = 0;
            // The last two bytes never start a match, since a hash needs three bytes; they end up
            // in the final literal run.
            while (position + 2 < input.Length)
            {
                int hash = Hash(input, position);
                int candidate = table[hash];
                table[hash] = position;

                // This is the distance minus one, as it is stored. It only means something when
                // candidate is not -1, which the next check tests first.
                int offset = position - candidate - 1;
                if (candidate >= 0 && offset < MAX_OFFSET
                    && input[candidate] == input[position]
                    && input[candidate + 1] == input[position + 1]
                    && input[candidate + 2] == input[position + 2])
                {
                    // A match may run past position into bytes it is itself repeating; the decoder
                    // copies byte by byte to allow this. The limit keeps the scan inside the
                    // input.
                    int maxLength = Math.Min(MAX_REFERENCE, input.Length - position);
                    int length = 3;
                    while (length < maxLength && input[candidate + length] == input[position + length])
                    {
                        length++;
                    }

                    // For "abcabcabc", position 3 finds candidate 0 with offset 2 and a match of
                    // length 6. The output is 02 'a' 'b' 'c', then 0x80 (code 4 in the top bits,
                    // zero high offset bits) and 0x02.
                    WriteLiterals(output, input, literalStart, position - literalStart);

                    int code = length - 2;
                    if (code < 7)
                    {
                        output.WriteByte((byte)((code << 5) + (offset >> 8)));
                    }
                    else
                    {
                        // Lengths of 9 or more use code 7 and an extra byte holding length minus
                        // 9; the largest length, 264, gives 255.
                        output.WriteByte((byte)((7 << 5) + (offset >> 8)));
                        output.WriteByte((byte)(code - 7));
                    }
                    output.WriteByte((byte)offset);

                    // Positions inside the match are not entered in the hash table, so later
                    // matches can only start at hashed positions.
                    position += length;
                    literalStart = position;
                }
                else
                {
                    position++;
                }
            }

            // Flushes everything after the last match. For empty input this writes nothing, and an
            // empty array is returned.
            WriteLiterals(output, input, literalStart, input.Length - literalStart);
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            MemoryStream output = new MemoryStream(input.Length * 2 + 16);
            int position = 0;
            while (position < input.Length)
            {
                int control = input[position++];
                if (control < MAX_LITERAL)
                {
                    int count = control + 1;
                    if (position + count > input.Length)
                    {
                        throw new InvalidDataException("LZF data ends inside a literal run");
                    }
                    output.Write(input, position, count);
                    position += count;
                }
                else
                {
                    int length = control >> 5;
                    if (length == 7)
                    {
                        if (position >= input.Length)
                        {
                            throw new InvalidDataException("LZF data ends inside a back reference");
                        }
                        length += input[position++];
                    }
                    if (position >= input.Length)
                    {
                        throw new InvalidDataException("LZF data ends inside a back reference");
                    }
                    // For control 0x80 followed by 0x02, length 4 plus two copies 6 bytes from
                    // distance 3. With three bytes written, start is 0, and the copy reads bytes
                    // it has just written, restoring "abcabcabc".
                    int distance = ((control & 0x1f) << 8) + input[position++] + 1;
                    long start = output.Length - distance;
                    if (start < 0)
                    {
                        throw new InvalidDataException("LZF back reference points before the start");
                    }
                    // Copied byte by byte: a reference may overlap the bytes it produces.
                    for (int i = 0; i < length + 2; i++)
                    {
                        output.WriteByte(output.GetBuffer()[start + i]);
                    }
                }
            }
            return output.ToArray();
        }

        private static int Hash(byte[] input, int position)
        {
            int value = (input[position] << 16) | (input[position + 1] << 8) | input[position + 2];
            // The 24-bit value is multiplied and only the top HASH_LOG bits are kept, so the
            // result always lies between 0 and 16383.
            return (int)(((uint)value * 2654435761u) >> (32 - HASH_LOG));
        }

        private static void WriteLiterals(MemoryStream output, byte[] input, int start, int count)
        {
            while (count > 0)
            {
                // A run of 70 bytes is written as runs of 32, 32 and 6, with control bytes 31, 31
                // and 5.
                int run = Math.Min(count, MAX_LITERAL);
                output.WriteByte((byte)(run - 1));
                output.Write(input, start, run);
                start += run;
                count -= run;
            }
        }
    }
}
