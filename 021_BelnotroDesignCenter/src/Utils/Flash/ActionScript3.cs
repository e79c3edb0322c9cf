/*
 * Starts reading an ActionScript 3 block from a byte array. A define block first skips a 32-bit
 * value and reads a zero-terminated name. Then one variable-length integer is read and discarded,
 * which leaves the reader positioned just after it.
 */
using System.IO;

namespace Belnotro.DesignCenter.Utils.Flash
{
    public class ActionScript3
    {
        private BinaryReader reader;
        private byte[] originalData;
        
        private string f_action_name;
        
        private int[] ConstantInteger;
        private uint[] ConstantUInteger;
        private double[] ConstantDouble;
        private string[] ConstantString;

        public ActionScript3(bool isDefine, byte[] data)
        {
            this.originalData = data;

            this.reader = new BinaryReader(new MemoryStream(data));

            if (isDefine)
            {
                this.reader.ReadUInt32();

                this.f_action_name = this.getString(this.reader);
            }

            this.getU30(this.reader);
        }

        /// <summary>
        /// IDF_ACTION
        /// </summary>
        private string getString(BinaryReader reader)
        {
            return this.getString(reader, reader.BaseStream.Length);
        }

        /// <summary>
        /// IDF_ACTION
        /// </summary>
        private string getString(BinaryReader reader, long maxlength)
        {
            string val = "";

            // Reads chars using the reader's default UTF-8 decoding and stops at a zero char or
            // once the position reaches maxlength; the char that stops the loop is consumed but
            // not appended.
            for (char b = reader.ReadChar(); b != (char)0 && reader.BaseStream.Position < maxlength; b = reader.ReadChar())
            {
                // SAFELY check if the next char is a null string
                // some Flash swf files are written incorrectly, improper escaped or null-terminated which causes exceptions (a problem with fscommand2 method)

                val = val + b.ToString();

            }

            return val;
        }



        private uint getU30(BinaryReader reader)
        {
            uint val = new uint();
            byte b;

            // Each pass shifts the value left seven bits and ORs in the byte with its top bit
            // flipped; reading continues while the byte just read has its top bit set.
            do
            {
                b = reader.ReadByte();

                val <<= 7;
                val |= (b ^ 0x80u);
            }
            while ((b & 0x80) == 0x80);

            return val;
        }
    }
}
