/*
 * Static helpers shared across the program: paths under the application folder, thread culture
 * setup, appending SQL text or byte ranges to files, slicing byte arrays and turning slices into
 * numbers, hex or printable text, building Intel HEX text from the flash or EEPROM buffer in
 * Config_Model, writing a project XML file, and finding a bootloader file and its version. Several
 * numeric readers treat an all-ones field as empty and report 0. The hex builder and project
 * writer read Config_Model buffers directly, so those buffers must be filled first;
 * Bootloader_file_Search also stores the version it finds back into Config_Model.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;
using System.Windows.Controls;
using System.Net.NetworkInformation;

namespace IOFlasher
{
    public class clsCommon
    {
        public static string Default_File_name = "main.iof";
        public static bool IsFile = false;

        /// <summary>
        /// Plain string concatenation with the base directory, so fn must be a relative name such
        /// as Query.sql or a subfolder path.
        /// </summary>
        public static string AppPath(string fn)
        {
            return AppDomain.CurrentDomain.BaseDirectory + fn;
        }
        public static bool AppPath_01(string fn)
        {
            bool fg = false;
            string a = AppDomain.CurrentDomain.BaseDirectory + fn;
            return fg;
        }
        /// <summary>
        /// Writes each byte as decimal digits with no separator, so bytes 1 and 23 give 123 and the
        /// result cannot be split back into bytes.
        /// </summary>
        public static StringBuilder configBuffer(byte[] arr)
        {
            StringBuilder strb = new StringBuilder();
            foreach (byte b in arr)
            {
                strb.AppendFormat("{0}", b);
            }
            return strb;
        }


        public static void ExecptionLog(Exception ex)
        {
            string msg = string.Format("\n{0} {1}\n{2}\n{3}", DateTime.Now.ToString("yyyyMMddHHmmss"), ex.Source, ex.Message, ex.StackTrace);
        }

        /// <summary>
        /// Affects only the calling thread's culture and UI culture; dates become dd/MM/yyyy, times
        /// 24-hour HH:mm:ss, and N formatting uses three decimals with no grouping, so 1234.5
        /// formats as 1234.500.
        /// </summary>
        public static void SetCulture()
        {
            System.Globalization.CultureInfo orginalCulture = new CultureInfo("en-US", false);
            System.Globalization.CultureInfo workingCulture = (System.Globalization.CultureInfo)orginalCulture.Clone();
            workingCulture.DateTimeFormat.ShortTimePattern = "HH:mm:ss";
            workingCulture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            workingCulture.DateTimeFormat.LongTimePattern = "HH:mm:ss";
            workingCulture.DateTimeFormat.LongDatePattern = "dd/MM/yyyy";
            workingCulture.NumberFormat.NumberDecimalDigits = 3;
            workingCulture.NumberFormat.NumberGroupSeparator = string.Empty;
            Thread.CurrentThread.CurrentCulture = workingCulture;
            Thread.CurrentThread.CurrentUICulture = workingCulture;
        }
        /// <summary>
        /// Copies the low byte of each char into _Target starting at _Loc; chars above 255 lose
        /// their high byte, and _Target needs _Source.Length free bytes after _Loc or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        public static void String2Array(string _Source, byte[] _Target, int _Loc)
        {
            for (int i = 0; i < _Source.Length; i++)
                _Target[_Loc + i] = (byte)_Source[i];
        }
        /// <summary>
        /// Appends qry plus a terminating semicolon as one line to Query.sql in the application
        /// folder, creating the file if needed; returns false when writing throws.
        /// </summary>
        public static bool QueryToFile(string qry)
        {
            string fn = AppPath("Query.sql");
            try
            {
                using (StreamWriter sw = new StreamWriter(fn, true))
                {
                    sw.WriteLine(qry + ";");
                }
                return true;
            }
            catch (Exception ex)
            {
                ExecptionLog(ex);
            }
            return false;
        }
        /// <summary>
        /// Appends to _FileName, creating the file if it does not exist, and returns true once the
        /// bytes are written.
        /// </summary>
        public static bool ByteArrayToFile(string _FileName, byte[] _ByteArray, int nob, bool isDirect = true)
        {
            try
            {
                // Open file for appending
                System.IO.FileStream _FileStream = new System.IO.FileStream(_FileName,
                                                         System.IO.FileMode.Append, System.IO.FileAccess.Write);
                // With isDirect the first nob bytes are written; otherwise the write starts at
                // index 3 for nob - 4 bytes, dropping three leading bytes and one trailing byte,
                // so nob 10 writes indices 3 to 8.
                if (isDirect)
                    _FileStream.Write(_ByteArray, 0, nob);
                else
                    _FileStream.Write(_ByteArray, 3, nob - 4);

                _FileStream.Close();


                return true;
            }
            catch (Exception _Exception)
            {
                // Error
                ExecptionLog(_Exception);
            }
            return false;
        }
        /// <summary>
        /// Writes the first nob bytes minus sloc bytes at the front and eloc at the end; nob 20,
        /// sloc 2 and eloc 3 write 15 bytes, indices 2 to 16.
        /// </summary>
        public static bool ByteArrayToFile(string _FileName, byte[] _ByteArray, int nob, int sloc, int eloc)
        {
            try
            {
                // Open file for appending
                System.IO.FileStream _FileStream = new System.IO.FileStream(_FileName,
                                                         System.IO.FileMode.Append, System.IO.FileAccess.Write);


                _FileStream.Write(_ByteArray, sloc, nob - (sloc + eloc));

                _FileStream.Close();
                // Pauses the calling thread for 100 ms after every successful write before
                // returning.
                Thread.Sleep(100);
                return true;
            }
            catch (Exception _Exception)
            {
                // Error
                ExecptionLog(_Exception);
            }
            return false;
        }
        /// <summary>
        /// Returns a new array of nob bytes copied from arr at startloc; a range running past the
        /// end of arr throws.
        /// </summary>
        public static byte[] fromLoc(byte[] arr, int startloc, int nob)
        {

            byte[] _2send = new byte[nob];
            string _dt = string.Empty;
            double _val = 0.0;

            Array.Copy(arr, startloc, _2send, 0, nob);
            return _2send;
        }

        /// <summary>
        /// Serial Number Base
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="startloc"></param>
        /// <param name="nob"></param>
        /// <returns></returns>
        public static string SnBase(byte[] arr, int startloc, int nob)
        {

            // Reverses the slice before formatting, so bytes 12 34 at startloc give the text 3412,
            // two upper-case hex digits per byte with the dashes removed.
            byte[] _2send = new byte[nob];
            string _dt = string.Empty;


            Array.Copy(arr, startloc, _2send, 0, nob);
            Array.Reverse(_2send);
            _dt = BitConverter.ToString(_2send);
            _dt = _dt.Replace("-", "");
            return _dt;
        }

        /// <summary>
        /// Reads an unsigned value of 1, 2, 3, 4 or 8 bytes from arr at startloc, multiplies it by
        /// divider and formats it with fmt; any other width leaves the value 0. rev reverses the
        /// copied slice first, for fields stored high byte first.
        /// </summary>
        public static string fromLoc(byte[] arr, int startloc, int nob, bool rev, double divider, string fmt)
        {

            byte[] _2send = new byte[nob];
            string _dt = string.Empty;
            double _val = 0.0;

            Array.Copy(arr, startloc, _2send, 0, nob);
            if (rev)
                Array.Reverse(_2send);

            if (nob == 1)
            {
                // The one-byte case reads arr directly, so rev has no effect on it.
                _val = Convert.ToUInt16(arr[startloc]);
            }
            else if (nob == 2)
            {
                _val = BitConverter.ToUInt16(_2send, 0);
                // An all-ones field, 0xFFFF here, is treated as empty and reported as 0.
                if (_val == 65535.0)
                    _val = 0.0;
            }
            else if (nob == 3)
            {
                // Builds the 24-bit value low byte first: bytes 01 02 03 give 1 + 2*256 + 3*65536
                // = 197121, and FF FF FF is reported as 0.
                _val = Convert.ToUInt16(_2send[0]) + Convert.ToUInt16(_2send[1]) * 256 + Convert.ToUInt16(_2send[2]) * 65536;
                if (_val == 16777215)
                    _val = 0.0;
            }
            else if (nob == 4)
            {
                _val = BitConverter.ToUInt32(_2send, 0);
                // 0xFFFFFFFF, all four bytes set, is likewise reported as 0.
                if (_val == 4294967295)
                    _val = 0.0;
            }
            else if (nob == 8)
            {
                _val = BitConverter.ToUInt64(_2send, 0);
                if (_val == 4294967295)
                    _val = 0.0;
            }


            // Example: bytes E8 03 with rev false, divider 0.1 and fmt {0:F1} read as 1000 and
            // format as 100.0.
            _dt = string.Format(fmt, _val * divider);
            return _dt;

        }

        /// <summary>
        /// Decodes like fromLoc, except that an 8-byte width gives 0. When fmt is {0:F0} and nob is
        /// 1, 2 or 4, the decimal text is parsed again and returned as upper-case hex without
        /// leading zeros.
        /// </summary>
        public static string fromLoc_read(byte[] arr, int startloc, int nob, bool rev, double divider, string fmt)
        {

            byte[] _2send = new byte[nob];
            string _dt = string.Empty;
            double _val = 0.0;

            Array.Copy(arr, startloc, _2send, 0, nob);
            if (rev)
                Array.Reverse(_2send);

            if (nob == 1)
            {
                _val = Convert.ToUInt16(arr[startloc]);
            }
            else if (nob == 2)
            {
                _val = BitConverter.ToUInt16(_2send, 0);
                if (_val == 65535.0)
                    _val = 0.0;
            }
            else if (nob == 3)
            {
                _val = Convert.ToUInt16(_2send[0]) + Convert.ToUInt16(_2send[1]) * 256 + Convert.ToUInt16(_2send[2]) * 65536;
                if (_val == 16777215)
                    _val = 0.0;
            }
            else if (nob == 4)
            {
                _val = BitConverter.ToUInt32(_2send, 0);
                if (_val == 4294967295)
                    _val = 0.0;
            }

            _dt = string.Format(fmt, _val * divider);
            // Example: bytes 34 12 with nob 2, divider 1 and fmt {0:F0} format as 4660 and are
            // returned as 1234.
            if (nob == 4 && fmt == "{0:F0}")
            {
                _dt = Convert.ToInt64(_dt).ToString("X");
            }
            else if (nob == 2 && fmt == "{0:F0}")
            {
                _dt = Convert.ToInt32(_dt).ToString("X");
            }
            else if (nob == 1 && fmt == "{0:F0}")
            {
                _dt = Convert.ToInt32(_dt).ToString("X");
            }
            return _dt;

        }
        /// <summary>
        /// Builds Intel HEX text of 16-byte data records taken from Config_Model.Flash_Buffer when
        /// idx is 1 and from EEPROM_Buffer otherwise, starting at the hex address stratAdd. The
        /// passed arr only sets the record count, arr.Length / 16, so a length of 40 gives two
        /// records and the last 8 bytes produce none.
        /// </summary>
        public static string fromDataloc(byte[] arr, byte id, string stratAdd, int idx)
        {
            string _2disHexFile = string.Empty;
            int cntr, s_byte, n_byte, Blk_Cnt;
            int _cksum = 0;
            StringBuilder bl = new StringBuilder();
            StringBuilder HexStrb = new StringBuilder();
            StringBuilder Top_add = new StringBuilder();
            List<byte> lst = new List<byte>();
            List<string> lstHexcode = new List<string>();
            string sem = ":";
            cntr = 0;
            s_byte = 0;
            n_byte = 16;
            Blk_Cnt = arr.Length / n_byte;
            _cksum = 0;
            // stratAdd must consist of hex digits; 8000 parses to 32768, and each record then
            // advances the address by 16.
            int _Itering = int.Parse(stratAdd, System.Globalization.NumberStyles.HexNumber); //Address in Integer
            for (int i = 0; i < Blk_Cnt; i++)
            {
                string StartAdd = _Itering.ToString("X4");
                // Reorders the address bytes high byte first; below 0x10000 the two upper bytes
                // are zero, so the checksum adds id, the two address bytes and the 16 data bytes.
                byte[] rr = BitConverter.GetBytes(_Itering);

                byte[] rr1 = new byte[4];
                rr1[0] = rr[1];
                rr1[1] = rr[0];
                rr1[2] = rr[2];
                rr1[3] = rr[3];
                lst.Clear();
                bl.Clear();
                HexStrb.Clear();
                if (cntr <= Blk_Cnt)
                {
                    lst.Add(id);
                    lst.AddRange(rr1);
                    if (idx == 1)
                        arr = fromLoc(Config_Model.Flash_Buffer, s_byte, 16);
                    else
                        arr = fromLoc(Config_Model.EEPROM_Buffer, s_byte, 16);
                    lst.AddRange(arr);
                    s_byte += 16;
                }
                foreach (byte d in lst)
                {
                    _cksum = _cksum + d;
                }
                foreach (byte b in arr)
                {
                    HexStrb.AppendFormat("{0:X2}", b);//Data Letter
                }
                string _hexboxadd = StartAdd;
                foreach (char c in _hexboxadd)
                {
                    bl.AppendFormat("{0}", c.ToString()); //Address letter
                }
                // Two's complement of the low byte of the sum: a sum of 0x1F3 keeps F3, inverts to
                // 0C and adds 1 to give 0D. A zero sum becomes 0x100, which the modulo turns back
                // into 00.
                _cksum = _cksum & 0xFF;
                _cksum = _cksum ^ 0xFF;
                _cksum = _cksum + 1;
                _cksum = _cksum % 0x100;
                _Itering += 16;
                // PadRight appends 00 after the four address digits, so address 8000 starts the
                // line with :10800000, followed by the data digits and the checksum.
                string _3rdTerm = sem + "10" + bl.ToString().PadRight(6, '0');
                string _4thTerm = "\r\n";
                _4thTerm = _4thTerm.Replace("@", "@" + Environment.NewLine);
                Top_add.AppendFormat("{0}", _3rdTerm + HexStrb.ToString() + _cksum.ToString("X2") + _4thTerm);
                _cksum = 0;
                cntr++;
            }
            // Puts two fixed address records before the data records and an end-of-file record
            // after them, with every line ending in CRLF.
            _2disHexFile = ":020000040000FA\r\n:020000020000FC\r\n" + Top_add.ToString() + ":00000001FF\r\n";
            return _2disHexFile;
        }

        /// <summary>
        /// Byte to characters
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="startloc"></param>
        /// <param name="nob"></param>
        /// <param name="rev"></param>
        /// <param name="divider"></param>
        /// <param name="fmt"></param>
        /// <returns></returns>
        public static string fromLoc_byte_to_char(byte[] arr, int startloc, int nob, bool rev, double divider, string fmt)
        {
            double _val = 0.0;
            string _dt = string.Empty;
            string _fdt = string.Empty;
            char _c;
            // Maps each byte to its ASCII character, shows bytes outside 0x20 to 0x7E as '0' and
            // joins the characters in pairs. With rev the pairs are prepended, so the bytes of
            // ABCDEF give ABCDEF normally and EFCDAB reversed; an odd trailing byte is left out.
            for (int k = 0; k < nob; k++)
            {
                if (arr[startloc + k] < 0x20)
                {
                    _c = '0';
                }
                else if (arr[startloc + k] > 0x7E)
                {
                    _c = '0';
                }
                else
                    _c = Convert.ToChar(arr[startloc + k]);


                _fdt += _c.ToString();
                if ((k + 1) % 2 == 0)
                {
                    if (rev)
                        _dt = _fdt + _dt;
                    else
                        _dt = _dt + _fdt;

                    _fdt = string.Empty;
                }

            }
            return _dt;
        }
        /// <summary>
        /// Reverses the string char by char, so 1A2B becomes B2A1.
        /// </summary>
        public static string Reverse(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Stores the space-stripped name, version and password in Config_Model, then writes the
        /// Config, Flash and EEPROM buffers as continuous upper-case hex text inside one
        /// IOFlasherProject XML element.
        /// </summary>
        public static void CreateIOProject(string projloc, string projectname, string version, string Pswd)
        {
            try
            {
                int i = 0;
                bool flg = false;
                string n_projloc = "";
                string n_projNAme = "";
                string _config = BitConverter.ToString(Config_Model.Config_Buffer);
                _config = _config.Replace("-", "");
                string _Flash = BitConverter.ToString(Config_Model.Flash_Buffer);
                _Flash = _Flash.Replace("-", "");
                string _EEPROM = BitConverter.ToString(Config_Model.EEPROM_Buffer);
                _EEPROM = _EEPROM.Replace("-", "");

                Config_Model.Proj_NAME = projectname.Replace(" ", "");
                Config_Model.Proj_VERSION = version.Replace(" ", "");
                Config_Model.Proj_PASSWORD = Pswd.Replace(" ", "");
                string Hyper = "";
                XmlWriterSettings xmlconfig = new XmlWriterSettings();
                string PrjName = projectname;
              
                    // Nothing is written when projloc or projectname is empty, although the
                    // Config_Model fields above have already been updated.
                    if (projloc != "" && projectname != "")
                    {
                         Hyper = projectname.Replace(" ", "") + ".ioproj";                       
                            #region check directory exist ?
                          
                            // A folder under projloc named after the space-stripped project name
                            // skips the write entirely.
                            if (Directory.Exists(projloc + "\\" + projectname.Replace(" ", "")))
                            {
                            }
                            #endregion
                            else
                            {
                                // projloc itself is passed as the output file path, and
                                // XmlWriter.Create replaces any existing file at that path.
                                using (XmlWriter xmlwrtr = XmlWriter.Create(projloc))
                                {

                                xmlwrtr.WriteStartDocument();

                                xmlwrtr.WriteStartElement("IOFlasherProject");
                                // The newline text nodes put each element on its own line in the
                                // output.
                                xmlwrtr.WriteString("\n");
                                xmlwrtr.WriteComment("IOFlasher Project");
                                xmlwrtr.WriteString("\n");
                                xmlwrtr.WriteElementString("ProjectName", projectname.Replace(" ", ""));
                                xmlwrtr.WriteString("\n");
                                xmlwrtr.WriteElementString("ProjectType", "ApplicationType");
                                xmlwrtr.WriteString("\n");

                                xmlwrtr.WriteElementString("Config", _config);
                                xmlwrtr.WriteString("\n");
                                xmlwrtr.WriteElementString("Flash", _Flash);
                                xmlwrtr.WriteString("\n");
                                xmlwrtr.WriteElementString("EEPROM", _EEPROM);
                                xmlwrtr.WriteString("\n");
                                xmlwrtr.WriteEndElement();

                                    xmlwrtr.WriteEndDocument();
                                xmlwrtr.Close();
                            }
                                n_projNAme = projectname;
                                n_projloc = projloc;
                                i = 1;

                            }
                      
                    }
                
            }
            catch
            {
            }
        }
        /// <summary>
        /// The hex text must fit in one byte, 0 to FF, or Convert.ToByte throws OverflowException;
        /// the result has no leading zeros, so 0A gives 1010.
        /// </summary>
        public static string HexToBinary(string hexValue)
        {
             int intValue = int.Parse(hexValue, System.Globalization.NumberStyles.HexNumber);
            byte MVersion = Convert.ToByte(intValue);
            string binValue = string.Empty;
            binValue += Convert.ToString(MVersion, 2);
            return binValue;
        }
        /// <summary>
        /// Reads the .iobl file named after Part_no in the application's subfolder. If it contains
        /// #include, the file to use is the name cut from that text; otherwise it is Part_no
        /// itself. The chosen file's version is stored in Config_Model.Bootloader_version, and its
        /// name is returned.
        /// </summary>
        public static string Bootloader_file_Search(string Part_no)
        {
            try
            {
                string _filepath = string.Empty;
                _filepath = AppPath("STM32\\" + Part_no + ".iobl");
                string Status = System.IO.File.ReadAllText(_filepath); string filepath2 = string.Empty;
                if (Status.Contains("#include"))
                {
                    // Substring throws when Part_no is shorter than nine characters, which sends
                    // control to the catch and returns an empty string without setting the
                    // version.
                    string _1stPart = Part_no.Substring(0, 9);
                    if (Part_no.Contains(_1stPart))
                    {
                        // Keeps the text from index 9 and drops its last 6 characters: the length
                        // is Length - 15, so a 30-character file yields characters 9 to 23.
                        _filepath = Status.Substring(9, Status.Length - 15);
                    }
                }
                else
                {
                    _filepath = Part_no;
                }
                filepath2 = System.IO.File.ReadAllText(AppPath("STM32\\" + _filepath + ".iobl"));
                string currentFile = filepath2.Trim();
                if (currentFile.Contains("Version_Number"))
                {
                    // Keeps the last four characters of the trimmed text, so a file ending in 0102
                    // gives 0102; a file without Version_Number gives 0000.
                    currentFile = currentFile.Substring(currentFile.Length - 4, 4);
                }
                else
                    currentFile = "0000";
                Config_Model.Bootloader_version = currentFile;
                return _filepath;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Gives the same result as Reverse, filling temp forward while j walks back from the last
        /// character.
        /// </summary>
        public static string stringReverseString1(string str)
        {
            char[] s1 = str.ToCharArray();
            char[] temp = new char[s1.Length];
            for (int i = 0, j = str.Length - 1; i < str.Length; i++, j--)
            {
                temp[i] = s1[j];
            }
            return new string(temp);
        }
        /// <summary>
        /// Resolves the file exactly as Bootloader_file_Search does, but returns the four-character
        /// version instead of the name and leaves Config_Model untouched; any failure returns an
        /// empty string.
        /// </summary>
        public static string Bootloader_file_Verion(string Part_no)
        {
            try
            {
                string _filepath = string.Empty;
                _filepath = AppPath("STM32\\" + Part_no + ".iobl");
                string Status = System.IO.File.ReadAllText(_filepath); string filepath2 = string.Empty;
                if (Status.Contains("#include"))
                {
                    string _1stPart = Part_no.Substring(0, 9);
                    if (Part_no.Contains(_1stPart))
                    {
                        _filepath = Status.Substring(9, Status.Length - 15);
                    }
                }
                else
                {
                    _filepath = Part_no;
                }
                filepath2 = System.IO.File.ReadAllText(AppPath("STM32\\" + _filepath + ".iobl"));
                string currentFile = filepath2.Trim();
                if (currentFile.Contains("Version_Number"))
                {
                    currentFile = currentFile.Substring(currentFile.Length - 4, 4);
                }
                else
                    currentFile = "0000";
                return currentFile;
            }
            catch
            {
                return "";
            }
        }
    }
}
