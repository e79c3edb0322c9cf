using System;

namespace Belnotro.DesignCenter.Utils.Flash
{
    public partial class LegacyScript
    {
        /// <summary>
        /// Logs one action and moves past its data. Actions from 0x80 up carry a uint16 length
        /// and that many bytes; the dictionary action (0x88) fills the string dictionary, and
        /// GetURL (0x83) logs its URL and target.
        /// </summary>
        private void parseCommand(Actions action)
        {
            this.parseLog += _padding + action;
            if ((byte)action < 0x80)
            {
                this.parseLog += "\r\n";
                return;
            }

            this.parseLog += " ";
            ushort length = this.getLength();
            long end = this.data.BaseStream.Position + length;
            switch (action)
            {
                case Actions.DeclareDictionary:
                    ushort count = this.data.ReadUInt16();
                    dictionary = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        dictionary[i] = this.getString(this.data, end + 1);
                    }
                    this.parseLog += " strings=" + count;
                    break;
                case Actions.GetURL:
                    this.parseLog += " url=" + this.getString(this.data, end + 1);
                    this.parseLog += " target=" + this.getString(this.data, end + 1);
                    break;
            }
            this.data.BaseStream.Position = Math.Min(end, this.data.BaseStream.Length);
            this.parseLog += "\r\n";
        }
    }
}
