/*
 * Reads an SWF movie held in memory, parses its header and walks its tag records one by one,
 * copying each to an output stream and optionally altering it on the way. A CWS (zlib-compressed)
 * input is inflated before parsing and recompressed on output, and the header is rebuilt
 * afterwards with the new length. The same walk can mark the movie as ActionScript 3, swap a
 * placeholder file name in script tags, and replace a DefineBinaryData or DefineSound payload
 * whose length matches an expected size. The constructors parse only up to the first tag, filling
 * Width, Height, FPS, Version and Frames. A preview bitmap is rendered by loading the original
 * bytes into an f_in_box control.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using f_in_box__lib;
using System.Drawing;

namespace Belnotro.DesignCenter.Utils.Flash
{
    /// <summary>
    /// Holds the original bytes for its whole life; every parse starts again from _originalData, so
    /// replacements are not applied on top of earlier output.
    /// </summary>
    public class SwfFile
    {
        /// <summary>
        /// These equal the DefineBinaryData and DefineSound codes listed in SWFTags.
        /// </summary>
        private const int BinaryDataID = 87, SoundDataID = 14;
        private byte[] _originalData;

        // Debug
        public string parseLog;

        /// <summary>
        /// Values are SWF tag codes, the upper 10 bits of each record header; members are not
        /// listed in numeric order.
        /// </summary>
        public enum SWFTags : int
        {
            End = 0,
            ShowFrame = 1,
            DefineShape = 2,
            FreeCharacter = 3,
            PlaceObject = 4,
            RemoveObject = 5,
            DefineBitsJPEG = 6,
            DefineButton = 7,
            JPEGTables = 8,
            SetBackgroundColor = 9,
            DefineFont = 10,
            DefineText = 11,
            DoAction = 12,
            DefineFontInfo = 13,
            DefineSound = 14, // Event sound tag.
            StartSound = 15,
            StopSound = 16,
            DefineButtonSound = 17,
            SoundStreamHead = 18,
            SoundStreamBlock = 19,
            DefineBitsLossless = 20, // A bitmap using lossless zlib compression.
            DefineBitsJPEG2 = 21,
            DefineShape2 = 22,
            DefineButtonCxform = 23,
            Protect = 24, // This file should not be importable for editing.
            PathsArePostscript = 25,
            PlaceObject2 = 26, // The new style place w/ alpha color transform and name.
            RemoveObject2 = 28,
            SyncFrame = 29, // Internal synchronization point for web playback.
            FreeAll = 31,
            DefineShape3 = 32,
            DefineText2 = 33,
            DefineButton2 = 34,
            DefineBitsJPEG3 = 35,
            DefineBitsLossless2 = 36,
            DefineSprite = 39,
            NameCharacter = 40,
            ProductInfo = 41, // Additional SWF metadata.
            DefineTextFormat = 42,
            FrameLabel = 43,
            SoundStreamHead2 = 45,
            DefineMorphShape = 46,
            GenerateFrame = 47,
            DefineFont2 = 48,
            GeneratorCommand = 49,
            DefineEditText = 37,
            DefineVideo = 38,
            DefineCommandObject = 50,
            CharacterSet = 51,
            ExternalFont = 52,
            Export = 56,
            Import = 57,
            ProtectDebug = 58,
            DoInitAction = 59,
            DefineVideoStream = 60,
            VideoFrame = 61,
            DefineFontInfo2 = 62,
            DebugID = 63,
            ProtectDebug2 = 64,
            ScriptLimits = 65,
            SetTabIndex = 66,
            FileAttributes = 69,
            PlaceObject3 = 70,
            Import2 = 71,
            DefineFontAlignZones = 73,
            CSMTextSettings = 74,
            DefineFont3 = 75,
            Metadata = 77,
            DefineScalingGrid = 78,
            DefineShape4 = 83,
            DefineMorphShape2 = 84,
            DoABC = 72,
            SymbolClass = 76,
            DoABCDefine = 82,
            DefineSceneAndFrameData = 86,
            DefineBinaryData = 87,
            DefineFontName = 88 
        }
                         
        /// <summary>
        /// Placeholder text and its replacement for script tags; both are kept at 20 characters so
        /// the tag's byte length does not change.
        /// </summary>
        private string _from, _to;
        private string _audiofile;
        /// <summary>
        /// New payload for a matching DefineBinaryData tag; null means binary data is left
        /// untouched.
        /// </summary>
        private byte[] _binaryfile;
        /// <summary>
        /// Counts ShowFrame tags seen by handle and is never reset between parses.
        /// </summary>
        private ushort frames;
        private byte version;

        /// <summary>
        /// Parsing here only reads the header and first tag, so the size and frame properties are
        /// set straight away.
        /// </summary>
        public SwfFile(string inputfile)
        {
            _originalData = File.ReadAllBytes(inputfile);
            parseSWF(false, true);
        }

        public SwfFile(byte[] swf)
        {
            _originalData = swf;
            parseSWF(false, true);
        }

        /// <summary>
        /// Produces the same bytes as AddHeader; both force version 9 and an ActionScript 3
        /// FileAttributes tag.
        /// </summary>
        public byte[] ConvertToAS3()
        {
            return parseSWF(true);
        }

        /// <summary>
        /// A full pass that discards the rebuilt bytes and returns only the text log.
        /// </summary>
        public string ExamineSwf()
        {
            parseSWF();
            return parseLog;
        }

        public byte[] AddHeader()
        {
            return parseSWF(true);
        }

        public byte[] ReplaceAudio(string filename)
        {
            return ReplaceAudio(filename, OldSoundDataSize);
        }

        /// <summary>
        /// oldSize is stored, so later calls to the one-argument overload also match on it.
        /// </summary>
        public byte[] ReplaceAudio(string filename, int oldSize)
        {
            OldSoundDataSize = oldSize;
            _from = "FileName901234567890";
            // For example "Song.mp3" becomes "songmp3" and is padded with 13 underscores to 20
            // characters; names longer than 20 are cut below.
            _to = Path.GetFileName(filename).Replace(".", "").ToLower().PadRight(_from.Length, '_');
            if (_to.Length > _from.Length)
                _to = _to.Substring(0, _from.Length);
            _audiofile = filename;
            

            return parseSWF();
        }

        public byte[] ReplaceBinary(string filename)
        {
            return ReplaceBinary(filename, OldBinaryDataSize);
        }

        public byte[] ReplaceBinary(string filename, int oldSize)
        {
            return ReplaceBinary(File.ReadAllBytes(filename), oldSize);
        }

        public byte[] ReplaceBinary(byte[] file)
        {
            return ReplaceBinary(file, OldBinaryDataSize);
        }

        /// <summary>
        /// Only DefineBinaryData tags whose payload length equals oldSize are replaced, and every
        /// such tag gets the same bytes.
        /// </summary>
        public byte[] ReplaceBinary(byte[] file, int oldSize)
        {
            OldBinaryDataSize = oldSize;

            _binaryfile = file;
            return parseSWF();
        }

        private byte[] parseSWF()
        {
            return parseSWF(false, false);
        }
        
        private byte[] parseSWF(bool convertToAS3)
        {
            return parseSWF(convertToAS3, false);
        }

        /// <summary>
        /// Default payload length that identifies the DefineBinaryData tag to replace.
        /// </summary>
        private int OldBinaryDataSize = 144;

        public bool IsAS3 { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int FPS { get; set; }
        public int Version { get; set; }
        public int Frames { get; set; }
        /// <summary>
        /// Default payload length that identifies the DefineSound tag to replace.
        /// </summary>
        private int OldSoundDataSize = 8584;

        private Bitmap image;

        /// <summary>
        /// Relies on Width and Height set by the constructor's parse, since createFlash sizes the
        /// control from them.
        /// </summary>
        public Bitmap CreatePreviewImage()
        {
            createFlash(null);
            image = flash.GetBitmap();

            // After capturing the bitmap the control is pointed at another movie name and
            // disposed; the returned Bitmap is kept.
            flash.FlashMethod_LoadMovie(0, "fake.swf");
            flash.TransparentMode = false;
            flash.Dispose();

            return image;
        }

        private f_in_box__control flash;
        private void createFlash(object o)
        {
            flash = new f_in_box__control();
            flash.TransparentMode = true;
            flash.Context = "EFC802F3-5A55-48b8-9B1C-43F15A9ADE07";

            // Loads the untouched input, not any converted output.
            MemoryStream inputStream = new MemoryStream(_originalData);
            flash.LoadMovieFromStream(0, inputStream);
            flash.Width = Width;
            flash.Height = Height;
        }

        /// <summary>
        /// Encodes the preview bitmap as PNG and returns its bytes.
        /// </summary>
        public byte[] CreatePreviewBinary()
        {
            MemoryStream outputStream = new MemoryStream();

            Bitmap image = CreatePreviewImage(); 
            image.Save(outputStream, System.Drawing.Imaging.ImageFormat.Png);
            return outputStream.ToArray();
        }

        /// <summary>
        /// Returns null for a non-SWF input or when justCollectInfo is set; otherwise returns a
        /// complete SWF with a recomputed header.
        /// </summary>
        private byte[] parseSWF(bool convertToAS3, bool justCollectInfo)
        {
            MemoryStream outputStream = new MemoryStream();
            
            IsAS3 = false;

            // The header is read from data, while dataOut receives only the body from the RECT
            // onward; the 8-byte header is written at the end once the length is known.
            BinaryReader data = new BinaryReader(new MemoryStream(_originalData));
            BinaryReader data2 = null;
            BinaryWriter dataOut = new BinaryWriter(outputStream);
            ICSharpCode.SharpZipLib.Zip.Compression.Deflater deflate = new ICSharpCode.SharpZipLib.Zip.Compression.Deflater(ICSharpCode.SharpZipLib.Zip.Compression.Deflater.BEST_COMPRESSION);

            parseLog = "";

            char[] sig = data.ReadChars(3);
            string sigStr = new string(sig);
            // "CWS" marks a zlib-compressed body and "FWS" an uncompressed one; the same signature
            // is written back, so output keeps the input's compression.
            bool deflated = sigStr == "CWS";
            int swfLength = 0;
            if (sigStr == "FWS" || sigStr == "CWS")
            {
                version = data.ReadByte();
                parseLog += "SWF version " + version;
                swfLength = data.ReadInt32();
                parseLog += ", size: " + swfLength;
            }
            else
            {
                parseLog += "Not a Flash file.";
                return null;
            }

            Version = version;

            int bytesOut = 0;
            if (deflated)
            {
                // Everything after the 8-byte header is the compressed stream.
                byte[] decompressedSwf = new byte[data.BaseStream.Length - data.BaseStream.Position];
                data.Read(decompressedSwf, 0, decompressedSwf.Length);
                ICSharpCode.SharpZipLib.Zip.Compression.Inflater inflate = new ICSharpCode.SharpZipLib.Zip.Compression.Inflater(false);
                inflate.SetInput(decompressedSwf);
                // swfLength counts the 8 header bytes too, so this buffer is 8 bytes larger than
                // the body; bytesOut holds the real inflated size and limits the reader below.
                decompressedSwf = new byte[swfLength];
                bytesOut = inflate.Inflate(decompressedSwf);
                parseLog += "\r\nDecompressed size=" + bytesOut;
                // From here data reads the inflated body and dataOut deflates whatever is written,
                // while data2 keeps the original reader.
                data2 = data;
                dataOut = new BinaryWriter(new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(outputStream, deflate));
                data = new BinaryReader(new MemoryStream(decompressedSwf, 0, bytesOut));
            }

            // Read width and height
            int[] rect = readBox(data, dataOut);

            parseLog += "\r\n";
            // RECT values are in twips, 20 per pixel, so an 11000-twip span gives 550; integer
            // division truncates.
            Width = (rect[1] - rect[0])/20;
            Height = (rect[3] - rect[2])/20;

            // Read FPS
            UInt16 intFPS = data.ReadUInt16();
            dataOut.Write(intFPS);
            int tmpfps = 0;
            // Frame rate is 8.8 fixed point read little-endian, so bytes 00 18 give 0x1800 and
            // 0x1800/256 = 24; the fraction is dropped.
            FPS = tmpfps + intFPS / 256;

            parseLog += "\r\n";
            // Debug
            parseLog += "FPS: " + FPS;

            // Read total frames
            UInt16 framecount = data.ReadUInt16();

            // Position of the frame count in the body, kept so it can be overwritten later.
            int startInd = (int)dataOut.BaseStream.Position;
            dataOut.Write(framecount);
            Frames = framecount;

            parseLog += "\r\n";
            // Debug
            parseLog += "Total frames: " + framecount;


            parseLog += "\r\n";

            SwfTag tag = new SwfTag(data);

            // Add a new FileAttributes tag and make this file AS3.
            if (tag.ID != SWFTags.FileAttributes)
                if (convertToAS3)
                {
                    // 0x1144 is a record header: 0x1144>>6 = 69 (FileAttributes) with length 4,
                    // then a 4-byte flag word with 0x08 set; 579 decodes the same way to code 9
                    // (SetBackgroundColor) with length 3, followed by three 255 bytes for its RGB.
                    dataOut.Write((UInt16)0x1144);
                    dataOut.Write(0x00000008);
                    // Flash Player v9: 579 (0x243), FP10: 610 (0x262), FP11: 663 (0x297)
                    dataOut.Write((UInt16)(579));
                    // background color:
                    dataOut.Write((byte)(255));
                    dataOut.Write((byte)(255));
                    dataOut.Write((byte)(255));
                }

            // The first tag must be read before the early return so the FileAttributes check can
            // set IsAS3.
            SwfTag[] newTags = handle(tag, convertToAS3);
            foreach (SwfTag t in newTags)
                t.Write(dataOut);

            // Just collect info about the file no need to convert it.
            if((justCollectInfo))
                return null;

            // Stops once fewer than two bytes remain, since a record header needs at least two; a
            // single leftover byte is copied raw below.
            while (data.BaseStream.Position + 1 < data.BaseStream.Length)
            {
                tag = new SwfTag(data);
                newTags = handle(tag, convertToAS3);
                foreach (SwfTag t in newTags)
                    t.Write(dataOut);
            }

            if (data.BaseStream.Position != data.BaseStream.Length)
                dataOut.Write(data.ReadByte());

            // if the SWF still thinks there are streaming audio files even though we had to strip out the content
            if (framecount == 14400 && !deflated)
            {
                // Only done for uncompressed output, where dataOut writes straight into the
                // MemoryStream and can seek back; the header count is replaced with the number of
                // ShowFrame tags counted.
                framecount = frames;
                dataOut.Seek(startInd, SeekOrigin.Begin);
                dataOut.Write(framecount);
            }

            // Closing dataOut ends the deflate stream when compressing; MemoryStream.ToArray still
            // works after the stream is closed.
            dataOut.Flush();
            dataOut.Close();
            deflate.Finish();
            // Do not use a using construct here.
            // Closing the streams will die because they cannot be reused.

            byte[] outBytes = outputStream.ToArray();

            // For compressed output TotalOut is the compressed byte count, which should match the
            // bytes in outBytes.
            int numBytesOut = (int)deflate.TotalOut;
            if (!deflated)
                numBytesOut = outBytes.Length;

            MemoryStream output = new MemoryStream();
            BinaryWriter finalOut = new BinaryWriter(output);

            // Write the signature at the beginning of the output file. It will be either CWS or FWS.
            finalOut.Write(sig);
            // Converted files are stamped version 9, the first player version that runs
            // ActionScript 3.
            if (convertToAS3)
                finalOut.Write((byte)9);
            else
                finalOut.Write(version); // Version (Single byte)
            // The SWF header length is always the uncompressed size; TotalIn is the uncompressed
            // body fed to the deflater, so adding 8 for the header gives the full file length.
            if (deflated)
                finalOut.Write(deflate.TotalIn + 8); // The length of the swf; the total amount of compressed bytes plus 8-byte header
            else
                finalOut.Write(numBytesOut + 8); // The length of the swf; the total amount of compressed bytes plus 8-byte header
            finalOut.Write(outBytes, 0, numBytesOut); // Write the raw data from the decompressed stream.

            // not sure why but you need this since we have to have a 'decompressed' copy of the file in the validation stage
            if (data2 != null)
            {
                // that extra  is the length of some of the bytes read in the readBox method
                byte[] remainingBytes = data2.ReadBytes(8);
                finalOut.Write(remainingBytes);
            }

            return output.ToArray();
        }

        /// <summary>
        /// Always returns a one-element array holding the same tag object, which may have been
        /// changed in place.
        /// </summary>
        private SwfTag[] handle(SwfTag tag, bool convertToAS3)
        {
            SwfTag[] result = new SwfTag[] { tag };

            if (tag.ID == SWFTags.ShowFrame)
            {
                parseLog += "\r\nNew Frame******************";
                frames++;
                return result;
            }

            if (tag.ID == SWFTags.FileAttributes)
            {
                parseLog += "\r\nFile Attributes tag******************";

                // Bit 0x08 of the first flag byte is the ActionScript 3 flag.
                if ((tag.Data[0] & 8) == 8)
                {
                    IsAS3 = true;
                }
                else if (convertToAS3)
                {
                    // Replaces the flags with only the ActionScript 3 bit set, clearing any other
                    // flags.
                    tag.Data = new byte[4] { 8, 0, 0, 0 };
                }

                return result;
            }
            if (tag.ID == SWFTags.DoABC ||
                tag.ID == SWFTags.DoABCDefine ||
                tag.ID == SWFTags.SymbolClass ||
                tag.ID == SWFTags.Export ||
                tag.ID == SWFTags.FrameLabel
                )
            {
                parseLog += "\r\n";
                parseLog += "Tag " + tag.ID;
                parseLog += "\tsize: " + tag.Data.Length;

                // Skips tags of 1000 bytes or more, tags of 4 bytes or fewer, and every tag when
                // no audio replacement name is set.
                if (tag.Data.Length < 1000 && tag.Data.Length > 4 && _to != null)
                {
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    string tmpData = encoding.GetString(tag.Data);
                    if (tmpData.Contains(_from))
                    {
                        string to = _to;
                        tmpData = tmpData.Replace(_from, to);
                        byte[] oldBytes = tag.Data;
                        tag.Data = encoding.GetBytes(tmpData);
                        // ASCII decoding turns each byte above 127 into '?', which re-encodes as
                        // 63; such bytes are restored from the original, for example 0xC3 comes
                        // back as 0xC3. A real '?' already equals 63 and is left alone. Lengths
                        // match because _from and _to have the same length.
                        for (int i = 0; i < tag.Data.Length; i++)
                            if (tag.Data[i] != oldBytes[i] && tag.Data[i] == 63)
                                tag.Data[i] = oldBytes[i];
                    }
                }
            }

            // Replace a binary resource
            if (tag.ID == SWFTags.DefineBinaryData && tag.Data.Length == OldBinaryDataSize && _binaryfile != null)
            {

                // Six bytes: the old payload's first two bytes, which are the DefineBinaryData
                // character id, then four zero bytes for the reserved field; Data then holds the
                // raw new file.
                byte[] data = new byte[6];
                data[0] = tag.Data[0];
                data[1] = tag.Data[1];
                tag.Extra = data;
                tag.Data = _binaryfile;
            }

            // Replace an audio resource
            if (tag.ID == SWFTags.DefineSound && tag.Data.Length == OldSoundDataSize && _audiofile != null)
            {
                swapAudio(tag);
                return result;
            }

            return result;
        }

        /// <summary>
        /// Reads an SWF RECT: a 5-bit field width n, then four signed n-bit values (xMin, xMax,
        /// yMin, yMax) packed across bytes; every byte read is copied to dataOut unchanged.
        /// </summary>
        private int[] readBox(BinaryReader data, BinaryWriter dataOut)
        {
            int[] result = new int[4];

            byte firstByte = data.ReadByte();
            dataOut.Write(firstByte);
            // Top 5 bits give the field width; currentByteSize counts the bits still unread in the
            // current byte, starting at 3.
            int bitSize = firstByte >> 3;
            int currentByteSize = 3;

            for (int i = 0; i < 4; ++i)
            {
                // Shifting left puts the remaining bits at the top of the int, and the arithmetic
                // right shift places them at the field's high end with the sign extended.
                result[i] = (firstByte << (32 - currentByteSize)) >> (32 - bitSize);
                currentByteSize -= bitSize;

                while (currentByteSize < 0)
                {
                    firstByte = data.ReadByte();
                    dataOut.Write(firstByte);
                    // A negative count is the number of bits still missing. With n = 15, -12 takes
                    // a whole byte shifted left by 4, then -4 takes that byte's top 4 bits,
                    // leaving 4 bits for the next field.
                    if (currentByteSize < -8)
                    {
                        result[i] |= (firstByte << (-currentByteSize - 8));
                    }
                    else
                    {
                        result[i] |= (firstByte >> (8 + currentByteSize));
                    }
                    currentByteSize += 8;
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the DefineSound tag around the whole MP3 file, using values read from the
        /// file's MP3 header.
        /// </summary>
        private void swapAudio(SwfTag tag)
        {
            string filename = _audiofile;

            Belnotro.Utils.Audio.MP3Header inf = new Belnotro.Utils.Audio.MP3Header();
            inf.ReadMP3Information(filename);
            
            // Per the DefineSound layout the byte holds format 2 (MP3) in the top four bits, then
            // the rate bits, 16-bit size and the stereo bit; each rate step adds 4, so 44100 Hz
            // stereo gives 0x22 + 1 + 12 = 0x2F.
            int flag = 0x22;
            // 0x22 (34) for 16Bit mono (5512Hz/8000Hz), 0x23 (35) for 16Bit Stereo (5512Hz/8000Hz)
            // 0x26 (38) for 16Bit mono (11025Hz), 0x27 (39) for 16Bit Stereo (11025Hz)
            // 0x2A (42) for 16Bit mono (22050Hz), 0x2B (43) for 16Bit Stereo (22050Hz)
            // 0x2E (46) for 16Bit mono (44100Hz), 0x2F (47) for 16Bit Stereo (44100Hz)
            if (inf.strMode != "Single Channel")
                flag++;

            // Frequencies missing from the switch keep rate bits 0, the 5.5 kHz setting.
            int freq = inf.intFrequency;
            switch (freq)
            {
                case 8000: flag += 0; break;
                case 11025: flag += 4; break;
                case 12000: flag += 4; break;
                case 15000: flag += 4; break;
                case 22050: flag += 8; break;
                case 24000: flag += 8; break;
                case 32000: flag += 12; break;
                case 44100: flag += 12; break;
                case 48000: flag += 12; break;
            }
            
            // Sample count is frequency times duration in seconds, for example 44100 Hz for 2.5 s
            // gives 110250.
            int soundLength = (int)(freq * inf.dblLength);
            byte[] samples = BitConverter.GetBytes(soundLength);

            tag.Data = File.ReadAllBytes(filename);
            // Layout: sound id 1 as two bytes, the flag byte, a 4-byte sample count in
            // BitConverter's byte order (little-endian on x86, as SWF expects), then two zero
            // bytes for the MP3 seek-samples field.
            tag.Extra = new byte[] { 0x01, 0x00, (byte)flag, samples[0], samples[1], samples[2], samples[3], 0x00, 0x00 };
        }
    }
}
