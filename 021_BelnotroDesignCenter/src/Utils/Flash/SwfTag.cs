/*
 * Reads and writes one SWF tag: a 16-bit little-endian header whose upper 10 bits hold the tag
 * type and lower 6 bits a short length, where 0x3F means a 32-bit length follows. The constructor
 * parses that header from the reader and loads the body into Data with Extra left empty. Write
 * rebuilds the header from the combined length of Extra and Data and emits Extra before Data.
 */
using System.IO;

namespace Belnotro.DesignCenter.Utils.Flash
{
    public class SwfTag
    {
        #region Fields

        public SwfFile.SWFTags ID;
        public byte[] Data;
        public byte[] Extra;

        #endregion

        #region Methods

        public SwfTag(BinaryReader data)
        {
            ushort tagFieldsCombinedValue = data.ReadUInt16();

            // Example: header 580 gives 580 >> 6 = 9 as the type and 580 & 0x3F = 4 as the length.
            ID = (SwfFile.SWFTags) (tagFieldsCombinedValue >> 6);

            uint tagLength = (uint) (tagFieldsCombinedValue & 0x3F);

            //' wenn diese 6 Bits 0x3F sind, gehören die nächsten 
            //' 32 Bits zum TagLength
            if (tagLength == 0x3F)
            {
                tagLength = data.ReadUInt32();
            }

            if (tagLength > int.MaxValue)
            {
                throw new InvalidDataException("SWF tag length is out of range.");
            }

            Stream stream = data.BaseStream;
            // The length check runs only on seekable streams; on others a short read goes
            // undetected here.
            if (stream.CanSeek && tagLength > stream.Length - stream.Position)
            {
                throw new EndOfStreamException("SWF tag length exceeds the remaining data.");
            }

            Data = new byte[tagLength];
            if (tagLength > 0)
            {
                data.Read(Data, 0, (int) tagLength);
            }
            Extra = new byte[0];
        }

        public void Write(BinaryWriter dataOut)
        {
            ushort tagFieldsCombinedValue = (ushort) ((ushort) ID << 6);
            int dataLength = Data.Length + Extra.Length;

            bool longTag = false;
            // Lengths 0 to 62 fit in the 6 bits; 63 itself must use the long form, because 0x3F is
            // the marker for it.
            if (dataLength < 63)
            {
                tagFieldsCombinedValue += (ushort) dataLength;
            }
            else
            {
                tagFieldsCombinedValue += 0x3F;
                longTag = true;
            }

            dataOut.Write(tagFieldsCombinedValue);
            if (longTag)
            {
                dataOut.Write(dataLength);
            }

            // Extra goes first, so it forms the start of the tag body, ahead of Data.
            dataOut.Write(Extra);
            dataOut.Write(Data);            
        }

        #endregion
    }
}
