// Stand-in for Be.Windows.Forms.DynamicFileByteProvider of the (modified) Be.Windows.Forms.HexBox
// library: the four constructors and the members that MainWindow.LoadFileNm, SaveFile, CleanUp,
// DisplayText and UI/csAdvancesetting use, written from those callers.
using System;
using System.Collections.Generic;
using System.IO;

namespace Be.Windows.Forms
{
    /// <summary>
    /// Holds the image of one address range of the target's memory. LoadFileNm first gives the range
    /// (start, end, group), then makes the provider it shows from a file or a buffer. Each provider
    /// leaves its image in _FileHexData and the bytes its file or buffer gave in _FileFiloeSize.
    /// Edits land in the image as they are typed; HasChanges reports them until ApplyChanges.
    /// </summary>
    public class DynamicFileByteProvider : IByteProvider, IDisposable
    {
        public static byte[] _FileHexData;
        public static int _FileFiloeSize;

        /// <summary>
        /// Set by the advanced settings' hex views as the user types, to say which one is edited:
        /// in a provider of the (size, snSize) form typing then stops at the serial number's snSize
        /// bytes, or at the manufacturing data's size bytes.
        /// </summary>
        public static bool IsSerialno_End_Adr;
        public static bool IsMgfno_End_Adr;

        // The range of the last (start, end, group) provider, which a file is read into.
        static int _Start;
        static int _End;
        static byte _Blank;

        byte[] _data;
        bool _changed;
        int _snEnd = -1;
        int _mfgEnd = -1;

        public bool ReadOnly { get; private set; }

        public long Length
        {
            get { return _data.Length; }
        }

        /// <summary>
        /// The address range start..end, blank as erased memory reads: group 1 (STM32) fills it with
        /// 0xFF, group 0 (STM8) with 0x00. An end at or below start leaves the end to the file.
        /// </summary>
        public DynamicFileByteProvider(int start, int end, int group)
        {
            _Start = start;
            _End = end;
            _Blank = (byte)(group == 1 ? 0xFF : 0x00);
            Keep(Blank(Math.Max(end - start, 0)), 0);
        }

        /// <summary>
        /// The serial-number form, for the advanced settings' views: a blank buffer that holds the
        /// manufacturing data (size bytes) or the serial number (snSize bytes).
        /// </summary>
        public DynamicFileByteProvider(string size, string snSize)
        {
            _mfgEnd = int.Parse(size);
            _snEnd = int.Parse(snSize);
            Keep(Blank(Math.Max(_mfgEnd, _snEnd)), 0);
        }

        /// <summary>
        /// A buffer of the program's (an image, the serial number, the manufacturing data): the
        /// edits are written into it.
        /// </summary>
        public DynamicFileByteProvider(byte[] data)
        {
            Keep(data, data.Length);
        }

        /// <summary>
        /// Reads a file into the range of the last (start, end, group) provider, by the open dialog's
        /// filter index: 1 Motorola S19, 2 Intel HEX, else binary (from the range's start). Bytes at
        /// addresses outside the range are left out.
        /// </summary>
        public DynamicFileByteProvider(string fileName, bool readOnly, int filterIndex)
        {
            List<KeyValuePair<long, byte[]>> records = new List<KeyValuePair<long, byte[]>>();
            if (filterIndex == 1) ReadS19(fileName, records);
            else if (filterIndex == 2) ReadIntelHex(fileName, records);
            else records.Add(new KeyValuePair<long, byte[]>(_Start, File.ReadAllBytes(fileName)));

            long end = _End;
            if (end <= _Start)
            {
                end = _Start;
                foreach (KeyValuePair<long, byte[]> record in records) end = Math.Max(end, record.Key + record.Value.Length);
            }
            byte[] image = Blank((int)(end - _Start));
            int size = 0;
            foreach (KeyValuePair<long, byte[]> record in records)
            {
                size += record.Value.Length;
                for (int i = 0; i < record.Value.Length; i++)
                {
                    long at = record.Key + i - _Start;
                    if (at >= 0 && at < image.Length) image[at] = record.Value[i];
                }
            }
            ReadOnly = readOnly;
            Keep(image, size);
        }

        /// <summary>
        /// S1, S2 and S3 records carry data after a 2, 3 or 4 byte address; the count byte covers
        /// address, data and checksum. The other records carry no data.
        /// </summary>
        static void ReadS19(string fileName, List<KeyValuePair<long, byte[]>> records)
        {
            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                if (text.Length < 4 || text[0] != 'S' || text[1] < '1' || text[1] > '3') continue;
                byte[] record = Convert.FromHexString(text.Substring(2));
                int addressSize = text[1] - '0' + 1;
                long address = 0;
                for (int i = 1; i <= addressSize; i++) address = (address << 8) | record[i];
                byte[] data = new byte[record[0] - addressSize - 1];
                Array.Copy(record, 1 + addressSize, data, 0, data.Length);
                records.Add(new KeyValuePair<long, byte[]>(address, data));
            }
        }

        /// <summary>
        /// Each record is count, 2-byte address, type, data, checksum. Type 0 is data, 1 the end,
        /// 2 and 4 set the upper address (segment * 16, or the upper 16 bits); others are skipped.
        /// </summary>
        static void ReadIntelHex(string fileName, List<KeyValuePair<long, byte[]>> records)
        {
            long upper = 0;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                if (!text.StartsWith(":")) continue;
                byte[] record = Convert.FromHexString(text.Substring(1));
                if (record[3] == 0)
                {
                    byte[] data = new byte[record[0]];
                    Array.Copy(record, 4, data, 0, data.Length);
                    records.Add(new KeyValuePair<long, byte[]>(upper + ((record[1] << 8) | record[2]), data));
                }
                else if (record[3] == 1) return;
                else if (record[3] == 2) upper = (long)((record[4] << 8) | record[5]) << 4;
                else if (record[3] == 4) upper = (long)((record[4] << 8) | record[5]) << 16;
            }
        }

        static byte[] Blank(int size)
        {
            byte[] data = new byte[size];
            Array.Fill(data, _Blank);
            return data;
        }

        void Keep(byte[] data, int size)
        {
            _data = data;
            _FileHexData = data;
            _FileFiloeSize = size;
        }

        public byte ReadByte(long index)
        {
            return _data[index];
        }

        public void WriteByte(long index, byte value)
        {
            if (ReadOnly) return;
            if (IsSerialno_End_Adr && _snEnd >= 0 && index >= _snEnd) return;
            if (IsMgfno_End_Adr && _mfgEnd >= 0 && index >= _mfgEnd) return;
            _data[index] = value;
            _changed = true;
        }

        public bool HasChanges()
        {
            return _changed;
        }

        public void ApplyChanges()
        {
            _changed = false;
        }

        /// <summary>
        /// The image with the edits.
        /// </summary>
        public byte[] Get_Buffer_From_HexBox()
        {
            return _data;
        }

        /// <summary>
        /// A file is read whole when the provider is made, so nothing stays open.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
