/*
 * Parses ActionScript 1 and 2 action bytes as soon as it is constructed. The constructor wraps the
 * dump in a reader, takes a 16-bit sprite id first for define blocks, clears the log and runs
 * parse. Parse reads one action byte at a time and dispatches it to parseCommand until the stream
 * ends. Every helper reads from the same reader, so each step relies on the one before it having
 * consumed exactly its own bytes, and parseLog collects text as parsing goes on.
 */
using System;
using System.IO;

namespace Belnotro.DesignCenter.Utils.Flash
{
    public partial class LegacyScript
    {
        /* ActionScript 1 and 2 parser */

        private enum Actions
        {
            /// <summary>
            /// Values are the action code bytes; a byte that matches no member still casts to
            /// Actions and reaches parseCommand as a bare number.
            /// </summary>
            NextFrame = 0x04,
            PreviousFrame = 0x05,
            Play = 0x06,
            Stop = 0x07,
            ToggleQuality = 0x08,
            StopSound = 0x09,
            Add = 0x0a,
            Subtract = 0x0b,
            Multiply = 0x0c,
            Divide = 0x0d,
            Equal = 0x0e,
            LessThan = 0x0f,
            LogicalAnd = 0x10,
            LogicalOr = 0x11,
            LogicalNot = 0x12,
            StringEqual = 0x13,
            StringLength = 0x14,
            SubString = 0x15,
            IntegralPart = 0x18,
            GetVariable = 0x1c,
            SetVariable = 0x1d,
            SetTargetDynamic = 0x20,
            ConcatenateStrings = 0x21,
            GetProperty = 0x22,
            SetProperty = 0x23,
            DuplicateSprite = 0x24,
            RemoveSprite = 0x25,
            Trace = 0x26,
            StartDrag = 0x27,
            StopDrag = 0x28,
            StringLessThan = 0x29,
            Throw = 0x2a,
            CastObject = 0x2b,
            Implements = 0x2c,
            Random = 0x30,
            StringLengthMulti = 0x31,
            Ord = 0x32,
            Chr = 0x33,
            GetTimer = 0x34,
            SubStringMulti = 0x35,
            OrdMulti = 0x36,
            ChrMulti = 0x37,
            FSCommand2 = 0x2d,
            Delete = 0x3a,
            DeleteAll = 0x3b,
            CallFunction = 0x3d,
            SetLocalVariable = 0x3c,
            Return = 0x3e,
            Modulo = 0x3f,
            New = 0x40,
            DeclareLocalVariable = 0x41,
            DeclareArray = 0x42,
            DeclareObject = 0x43,
            TypeOf = 0x44,
            GetTarget = 0x45,
            Enumerate = 0x46,
            AddTyped = 0x47,
            LessThanTyped = 0x48,
            EqualTyped = 0x49,
            Number = 0x4a,
            String = 0x4b,
            Duplicate = 0x4c,
            Swap = 0x4d,
            GetMember = 0x4e,
            SetMember = 0x4f,
            Increment = 0x50,
            Decrement = 0x51,
            CallMethod = 0x52,
            NewMethod = 0x53,
            InstanceOf = 0x54,
            EnumerateObject = 0x55,
            GreaterThanType = 0x67,
            StringGreaterThan = 0x68,
            Extends = 0x69,
            CallFrame = 0x9e,
            And = 0x60,
            Or = 0x61,
            XOr = 0x62,
            ShiftLeft = 0x63,
            ShiftRight = 0x64,
            ShiftRightUnsigned = 0x65,
            StrictEqual = 0x66,
            DeclareDictionary = 0x88,
            DeclareFunction = 0x9b,
            DeclareFunctionV7 = 0x8e,
            /// <summary>
            /// End is zero, but parse does not stop on it; only reaching the end of the stream ends
            /// the loop.
            /// </summary>
            End = 0x00,
            GetURL = 0x83,
            GetURL2 = 0x9a,
            GotoExpression = 0x9f,
            GotoFrame = 0x81,
            GotoLabel = 0x8c,
            PushData = 0x96,
            StoreRegister = 0x87,
            StrictMode = 0x89,
            SetTarget = 0x8b,
            Try = 0x8f,
            WaitForFrame = 0x8a,
            WaitForFrameDynamic = 0x8d,
            With = 0x94,
            BranchAlways = 0x99,
            BranchIfTrue = 0x9d
        }
        /// <summary>
        /// Stays zero unless the dump is a define block, in which case the constructor fills it
        /// from the first two bytes.
        /// </summary>
        private ushort f_action_sprite = 0x00;
        private int _id;
        
        private BinaryReader data;
        private byte[] originalData;
        /// <summary>
        /// Reset to empty in the constructor; getLength appends to it with no separator between
        /// entries.
        /// </summary>
        public string parseLog;

        private string _padding;

        /// <summary>
        /// Same as the three-argument constructor, with empty padding.
        /// </summary>
        public LegacyScript(bool isDefine, byte[] dump)
            : this(isDefine, dump, "")
        {
        }

        public LegacyScript(bool isDefine, byte[] dump, string padding)
        {

            this.originalData = dump;

            this.data = new BinaryReader(new MemoryStream(dump));

            if (isDefine)
            {
                // ReadUInt16 is little-endian, so leading bytes 0x05 0x00 give sprite 5 and
                // parsing begins at offset 2.
                this.f_action_sprite = this.data.ReadUInt16();
            }

            // Set before parse runs, so it already holds isDefine during parsing.
            this.define = isDefine;
            this._padding = padding;

			this.parseLog = "";
			// Parsing happens inside the constructor, so a malformed dump surfaces as an exception
			// from new, such as EndOfStreamException when a read runs past the end.
			this.parse();
		}
		
        private void parse()
        {
            Actions action = Actions.End;
           

            // Each pass consumes one action byte and leaves the rest of that action to
            // parseCommand; if parseCommand reads too little, the next payload byte is taken as an
            // action.
            while (this.data.BaseStream.Position < this.data.BaseStream.Length)
            {
                // uint8 (identfies the action)
                action = (Actions)this.data.ReadByte();

                this.parseCommand(action);
               
            }
        }

        
        /// <summary>
        /// IDF_ACTION
        /// </summary>
        private string getString(BinaryReader reader)
        {
            // Without an explicit limit, reading is bounded only by the stream length.
            return this.getString(reader, reader.BaseStream.Length);
        }

        
        /// <summary>
        /// IDF_ACTION
        /// </summary>
        private string getString(BinaryReader reader, long maxlength)
        {
            string val = "";

            // Stops at a zero char or once the position reaches maxlength; the stopping char is
            // consumed but not appended.
            for(char b = reader.ReadChar(); b != (char)0 && reader.BaseStream.Position < maxlength; b = reader.ReadChar())
            {
                // SAFELY check if the next char is a null string
                // some Flash swf files are written incorrectly, improper escaped or null-terminated which causes exceptions (a problem with fscommand2 method)

                val = val + b.ToString();
                
            }

            return val;
        }

        private ushort getLength()
        {
            // Little-endian read, so bytes 0x03 0x00 give 3 and log "length=3".
            ushort v = this.data.ReadUInt16();

            this.parseLog += "length=" + v;

            return v;
        }

        // dictionary for strings from the dictionary pool
        private static string[] dictionary;
        /// <summary>
        /// Mirrors isDefine and is false by default.
        /// </summary>
        private bool define = false;
    }
}
