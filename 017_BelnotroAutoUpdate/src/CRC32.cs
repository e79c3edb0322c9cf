/** CRC32.cs
 * 
 * A CRC32 implementation that matches Win32 (PKZIP) CRC.
 *
 */

using System;

namespace Belnotro.AutoUpdate
{
    /// <summary>
    /// A CRC32 Check Sum calculator.
    /// </summary>
    class Crc32
    {
        private static byte[] m_magicword = new byte[]
        {0x8, 0xB7, 0x7A, 0x5C, 0x56,
         0x19, 0x34, 0xE0};

        // A Crc32 instance to compute checksums from.
        private static Crc32 m_crc32 = new Crc32();

        private uint[] m_table;

        /// <summary>
        /// Wraps a ComputeCheckSum implementation on a reusable instance
        /// </summary>
        /// <param name="bytes">A byte array to compute a CRC32 checksum from.</param>
        internal static uint ComputeCheckSum(Byte[] bytes)
        {
            // One shared instance, so the 256-entry table is built only once. No method writes to
            // the table after construction.
            return m_crc32.ComputeChecksum(bytes);
        }


        /// <summary>
        /// Standard reflected CRC-32: start at 0xFFFFFFFF, one table lookup per byte, complement at
        /// the end. The ASCII bytes "123456789" give 0xCBF43926. An empty array gives 0.
        /// </summary>
        internal uint ComputeChecksum(Byte[] bytes)
        {
            uint crc = 0xffffffff;
            byte index;

            for (int i = 0; i < bytes.Length; ++i)
            {
                // The low byte of the running CRC, XORed with the input byte, selects the table
                // entry.
                index = (byte)(((crc) & 0xff) ^ bytes[i]);
                crc = (crc >> 8) ^ m_table[index];
            }

            return ~crc;
        }


        // Construct the table.
        internal Crc32()
        {
            // Reflected form of polynomial 0x04C11DB7. Here bits are processed least significant
            // first, which is why the shifts go right.
            uint poly = 0xedb88320;
            m_table = new uint[256];

            uint temp = 0;
            for (uint i = 0; i < m_table.Length; ++i)
            {
                temp = i;
                for (int j = 8; j > 0; --j)
                {
                    if ((temp & 1) == 1)
                    {
                        temp = (temp >> 1) ^ poly;
                    }
                    else
                    {
                        temp >>= 1;
                    }
                }
                // Each entry is the CRC of one byte value run through eight shift steps; for
                // example, m_table[1] is 0x77073096.
                m_table[i] = temp;
            }
        }
    }
}
