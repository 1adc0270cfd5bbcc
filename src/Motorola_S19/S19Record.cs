/*
 * Reads a Motorola S-record text file into a list of elements, one for each S0 header or S2 data
 * record. The constructor scans for each 'S' and reads the type digit and the two-digit hex count.
 * It stores the count and the bytes that follow it, less the checksum, in one array, then reads
 * the checksum separately. An S9 record ends parsing, an S1 record throws, and any other type is
 * skipped up to the next 'S'. Each element verifies its checksum, reads its 24-bit address and can
 * rewrite that address into the global form computed by AddressConverter, refreshing the checksum
 * as it does.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Motorola_S19
{
    /// <summary>
    /// S19 Formatlý bir dosyanýn hex dosyasý ile angýsýnýn okunmasýný saðlar.
    /// </summary>
    public class S19Record
    {
        /// <summary>
        /// S19Records
        /// </summary>
        private List< S19Element> elements = new List<S19Element>();
        #region Elements
        /// <summary>
        /// S19Elements. Ornegin header gibi.
        /// </summary>
        public List< S19Element> Elements
        {
            // The list itself is returned, so callers that change it change this record's
            // elements.
            get { return elements; }
        }
        /// <summary>
        /// Element'deki datalari anlamlandirmak icin kullanilir.
        /// 0. eleman kac byte data oldugudur.
        /// export edilirken ayni mantik kullanilacaktir.
        /// </summary>
        public class S19Element
        {
            private bool convertedToGlobal = false;
            private S19Type type = S19Type.Header;
            private byte[] data = null;
            private byte checkSum = 0;
            /// <summary>
            /// The array is stored as given, so later Address writes also change the caller's
            /// array.
            /// </summary>
            public S19Element(S19Type Type, byte[] Data,byte CheckSum)
            {
                this.type = Type;
                data = Data;
                this.checkSum = CheckSum;
                if (type == S19Type.Header)
                {
                    // Every byte is written to the console as a character, including the count and
                    // address bytes.
                    foreach (byte b in this.data)
                        Console.Write(Convert.ToChar(b));
                    Console.WriteLine();
                }
            }

            /// <summary>
            /// Each call maps the current address, so a second call treats the global value as
            /// logical. The setter also recomputes the checksum, so IsValid reports true
            /// afterwards.
            /// </summary>
            public void ConvertToGlobalScope()
            {
                Address = AddressConverter.ConvertLogicalPToGlobalP(this.Address);
                convertedToGlobal = true;
            }

            /// <summary>
            /// Elementin S19Formatlý datasýnda baþlangýcý adresi.
            /// Logical Adress De 0x32 0x00 0x00 -> Section=3200:0x30000 gibi
            /// Hex dosyasi Elementinde Address =>12345:G olarak gozukmektedir.
            /// </summary>
            public UInt32 Address
            {
                // Bytes 1 to 3 form a big-endian 24-bit address, which is the S2 layout; the bytes
                // 0x32, 0x80, 0x00 give 0x328000.
                get { return ((UInt32)data[1] << 16) + ((UInt32)data[2] << 8) + data[3]; }
                private set
                {
                    data[1] = (byte)(value >> 16);
                    data[2] = (byte)(value >> 8);
                    data[3] = (byte)value;

                    //update checksum accordingto the address
                    byte sum = 0;
                    for (int i = 0; i < data.Length; i++)
                        sum += data[i];
                    // The byte sum wraps modulo 256, and the stored checksum is its ones'
                    // complement, which is what IsValid expects.
                    checkSum = (byte)~sum;
                }
            }
            public byte[] Data
            {
                get { return data; }
            }

            public override string ToString()
            {
                // Example for an unconverted data record at 0x328000: "Valid Data
                // Section=0x328000:L , 0x4C8000:G".
                return (IsValid?"Valid":"Invalid")+" " + type.ToString() + (convertedToGlobal ? String.Format(" Section=0x{0:X}:G", this.Address) : String.Format(" Section=0x{0:X}:L , 0x{1:X}:G",this.Address ,AddressConverter.ConvertLogicalPToGlobalP(this.Address)));
            }

            public bool IsValid
            {
                get
                {
                    byte sum = 0;
                    for (int i = 0; i < data.Length; i++)
                        sum += data[i];
                    // The count, address and data bytes are summed with wraparound; for the bytes
                    // 0x05 and 0x01, the sum is 0x06 and the required checksum is 0xF9.
                    if(checkSum == (byte)~sum)
                    return true;
                    return false;
                }
            }

            public S19Type Type
            {
                get { return type; }
            }
        }
        #endregion Elements
        #region S19Type
        /// <summary>
        /// S19Records tipleri
        /// </summary>
        public enum S19Type
        {
            Header, Data
        }
        #endregion S19Type
        /// <summary>
        /// hex digits
        /// </summary>
        const string hexnumbers = "0123456789ABCDEF";
        /// <summary>
        /// Maps an uppercase hex digit to a value from 0 to 15. Any other character, including
        /// lowercase a to f, gives -1, which the cast turns into 255.
        /// </summary>
        private byte GetByteFromStr(char ch)
        {
            return (byte)hexnumbers.IndexOf(ch);
        }
        /// <summary>
        /// S19Record Path'inden Okurken bu consturctor cagirilir.
        /// </summary>
        /// <param name="Path"></param>
        public S19Record(string Path)
        {
            // The file is opened with default sharing and is closed when parsing ends, also when
            // it throws.
            FileStream S19File = new FileStream(Path, FileMode.Open);
            if (S19File != null)
            {
                using BinaryReader reader = new BinaryReader(S19File);
                bool fileEnd = false;
                while (!fileEnd)
                {
                    do
                    {
                        // Comparing the position with the length before each read stops the scan
                        // once the file is used up.
                        if (S19File.Position == S19File.Length)
                        {
                            fileEnd = true;
                            break;
                        }
                    }
                    while (reader.ReadChar() != 'S');
                    if (fileEnd)
                        break;
                    char chNext = reader.ReadChar();
                    switch (chNext)
                    {
                        case '0':
                            {
                                byte size = 0;
                                try
                                {
                                    // The catch only turns read failures, such as running out of
                                    // file, into a corrupted-file error; a bad digit still
                                    // produces a value.
                                    size = (byte)(GetByteFromStr(reader.ReadChar()) * 16 + GetByteFromStr(reader.ReadChar()));
                                }
                                catch
                                {
                                    throw new ApplicationException("Corrupted File");
                                }
                                // A count of 0 gives an empty array, so the write at index 0
                                // throws.
                                byte[] data = new byte[size];
                                data[0] = size;
                                // Reads count - 1 more bytes and leaves the checksum for later.
                                // For an S2 record with count 0x08, the array holds 08, three
                                // address bytes and four data bytes.
                                for (int i = 1; i < data.Length; i++)
                                {
                                    data[i] = (byte)(GetByteFromStr(reader.ReadChar()) * 16 + GetByteFromStr(reader.ReadChar()));
                                }
                                byte checkSum = (byte)(GetByteFromStr(reader.ReadChar()) * 16 +
                                    GetByteFromStr(reader.ReadChar()));
                                this.elements.Add(new S19Element(S19Type.Header, data, checkSum));
                                break;
                            }
                        case '1':
                            {
                                // An S1 record makes the constructor throw, so the elements read
                                // so far are lost along with the object.
                                throw new NotImplementedException("S1 record Detected but it is not implemented yet...");
                            }
                        case '9':
                            {
                                // Stops the outer loop; nothing after the S9 record is read.
                                fileEnd = true;
                                break;
                            }
                        case '2':
                            {

                                byte size = 0;
                                try
                                {
                                    size = (byte)(GetByteFromStr(reader.ReadChar()) * 16 + GetByteFromStr(reader.ReadChar()));
                                }
                                catch
                                {
                                    throw new ApplicationException("Corrupted File");
                                }
                                byte[] data = new byte[size];
                                data[0] = size;
                                for (int i = 1; i < data.Length; i++)
                                {
                                    data[i] = (byte)(GetByteFromStr(reader.ReadChar()) * 16 + GetByteFromStr(reader.ReadChar()));
                                }
                                byte checkSum = (byte)(GetByteFromStr(reader.ReadChar()) * 16 +
                                    GetByteFromStr(reader.ReadChar()));
                                this.elements.Add(new S19Element(S19Type.Data, data, checkSum));
                                break;
                            }
                        default:
                            // Other record types are ignored; the scan loop skips their characters
                            // up to the next 'S'.
                            break;
                    }
                }
                reader.Close();
            }
        }
    }
}
