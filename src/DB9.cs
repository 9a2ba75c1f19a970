using System;
using System.Windows.Controls;
using System.IO.Ports;
using System.Windows.Threading;
using System.Windows;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;
using IOFlasher.UI;

namespace IOFlasher
{
    /// <summary>
    /// The port object holds the receive side: BufferRX and RxCount for the reply in progress,
    /// Counter for the position inside the current memory region, and Special_cmd to choose which
    /// half of a handler reads the next reply. The programming states and packet cursors live in
    /// the static State and FlashBuffer classes, so every DB9 instance reads and writes the same
    /// copies.
    /// </summary>
    public class DB9 : SerialPort
    {
        #region comstant cmd class
        public class CMDRX
        {
            public static int ACK_RX_BYTE = 1;
        }

        public static class RXMODE
        {
            public static byte SEND_ACK = 1;
            public static byte READ_ACK = 2;
        }

        /// <summary>
        /// Reply codes tested in BufferRX[0] and BufferRX[1]. An ACK counts only when byte 1 is not
        /// NACK_HW, and NACK_HW in either of the first two bytes sends the handler to the error
        /// read.
        /// </summary>
        public static class CMDREPLY
        {
            public static byte ACK = 0x79;
            public static byte NACK_CMD = 0x1F;
            public static byte NACK_HW = 0x99;
        }

        /// <summary>
        /// Exit commands passed to Send_CMD_Type1_fun by the SEND_EXIT step: the offline one when
        /// Config_Model.PMOnline is "0", the online one otherwise. Their values match
        /// CMD_ID.OFFLINE_PROG_END and CMD_ID.EXIT_SWIM.
        /// </summary>
        public static class CMDID
        {
            public static byte Exit_online_Prog = 0x33;
            public static byte Exit_Offline_Prog = 0x1A;
            public static byte NACK_HW = 0x99;
        }
        /// <summary>
        /// Third header byte. Data packets use CMD_ADDR_DATA; the protect, exit, error-read and
        /// error-clear frames use CMD_NO_ADDR_NO_DATA and carry nothing between the header and the
        /// checksum.
        /// </summary>
        public static class CMDTYPE
        {
            public static byte CMD_NO_ADDR_NO_DATA = 0x01;
            public static byte CMD_DATA_ONLY = 0x02;
            public static byte CMD_ADDR_ONLY = 0x03;
            public static byte CMD_ADDR_DATA = 0x04;
        }
        /// <summary>
        /// Fourth header byte, the command itself. WR_BYTE_CMD has the same value as
        /// CMDREPLY.NACK_HW, but in this class it is only written into outgoing frames and never
        /// compared with a reply byte.
        /// </summary>
        public static class CMD_ID
        {
            public static byte CLR_ALL_ERROR_CMD = 0x00;
            public static byte RD_CONF_CMD = 0x11;
            public static byte OFFLINE_PROG_END = 0x1A;
            public static byte RD_ERROR_CMD = 0x22;
            public static byte KEY_SIMULATION = 0x2A;
            public static byte EXIT_SWIM = 0x33;
            public static byte WR_CONF_CMD = 0x44;
            public static byte READ_CMD = 0x55;
            public static byte RD_BYTE_CMD = 0x66;
            public static byte WRITE_CMD = 0x88;
            public static byte WR_BYTE_CMD = 0x99;
            public static byte RD_T_VOLTAGE = 0x31;
            public static byte RD_COUNTER = 0x3A;
            public static byte RD_SERIAL = 0x3F;
            public static byte RD_IO_FLASHER_TYPE = 0x40;
            public static byte ERASE_IO_FLASHEF_CMD = 0x48;
            public static byte Read_Serial_Number = 0x4B;
            public static byte Write_Serial_Number = 0x4A;
            public static byte PROTECT_TARGET_CMD = 0x45;
            public static byte Update_firmware_cmd = 0xAA;
        }
        /// <summary>
        /// Every frame built here opens with HEADER0, HEADER1 and ends with FOOTER. Data replies
        /// open with the same two bytes, which is why the handlers look for the text "49" or test
        /// BufferRX[0] and BufferRX[1] against these values.
        /// </summary>
        public static class HAEDER_FOOTER
        {
            public static byte HEADER0 = 0x49;
            public static byte HEADER1 = 0x4F;
            public static byte FOOTER = 0xFF;
        }
        /// <summary>
        /// States the erase window leaves for the reply: the erase is awaited as an ACK
        /// (ClearErrorCmd), and the ACK completes an erase (ErraseIO_FlashCmd).
        /// </summary>
        public enum SPECIAL_CMD
        {
            ERASE_CMD_START = (int)Special_CMD_Type.ClearErrorCmd,
            ERROR_OCCURED = (int)Special_CMD_Type.ErraseIO_FlashCmd,
        }
        /// <summary>
        /// Memory whose erase a stored-block delete asks for; its ACK completes an erase, as the
        /// unprotected delete does.
        /// </summary>
        public enum SELECTED_DEVICE_MEMORY
        {
            OPTION_BYTE = (int)Special_CMD_Type.ErraseIO_FlashCmd,
        }
        #endregion

        /// <summary>
        /// Assigned through SetText. Because it is static, a single bar is shared by all DB9
        /// objects.
        /// </summary>
        public static ProgressBar pb;

        /// <summary>
        /// Static window handles that the receive handlers and send call directly. They must be
        /// assigned before a reply or a write failure arrives, because the handlers dereference
        /// them without a null check. SerialPort raises DataReceived on a thread other than the UI
        /// thread, so these windows are reached from that thread.
        /// </summary>
        public static class GlobleClass
        {
            public static MainWindow uc_MainWindow;
            public static Read_STM32 uc_Read_STM32;
            /// <summary>
            /// Receives serial number, voltage and chip count readings when
            /// Config_Model.isMainEnanle is false.
            /// </summary>
            public static wnMonitor wn_Monitor; 
            /// <summary>
            /// Bar shown while stored configuration blocks are read; the STM32 handler updates it
            /// per block and closes it after the last one.
            /// </summary>
            public static progressbar wn_pbar;
            /// <summary>
            /// The STM32 handler uses this field, not uc_Read_STM32, to refresh the grid after an
            /// erase.
            /// </summary>
            public static Read_STM32 readStm32;
        }


        #region ================= constructors ==================
        /// <summary>
        /// mcu_family decides which single DataReceived handler is attached. Port name, baud rate
        /// and the other settings come from the SerialPort base, and OpenPort opens the port.
        /// </summary>
        public DB9(string mcu_family)
        {
            // STM8 is tested first, so a name holding both strings gets the STM8 handler. A name
            // holding neither attaches no handler, and replies then stay unread in the port.
            if (mcu_family.Contains("STM8"))
            {
                this.DataReceived += new SerialDataReceivedEventHandler(Serial_DataReceived);
            }
            else if (mcu_family.Contains("STM32"))
            {
                this.DataReceived += new SerialDataReceivedEventHandler(Serial_DataReceived_STM32);
            }
        }
        #endregion
        #region global variables to main data LISTENER
        /// <summary>
        /// Input Buffer
        /// receives the target response
        /// </summary>
        /// 
        public byte[] BufferRX = new byte[65536];
        public byte[] TestBufferRX = new byte[50];
        /// <summary>
        /// Output Buffer
        /// Transmitter buffer used to store 
        /// the command frame
        /// </summary>
        public byte[] BufferTX = new byte[1536];
        /// <summary>
        /// Count of bytes received for the current command
        /// </summary>
        private uint RxCount;
        private uint ipx = 0;
        /// <summary>
        /// Set to true when a command NACK arrives in programming mode; nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool RxReceived = false;
        public bool Exp_RxReceived = false;
        private string upd;

        /// <summary>
        /// Millisecond Delay Counter
        /// For target response
        /// </summary>
        public int Counter = 0;
        /// <summary>
        /// Total RX byte received, used internally
        /// to hold the count
        /// </summary>
        public int RxTotalBytes;
        /// <summary>
        /// Total TX byte Sent, used internally
        /// to hold the count
        /// </summary>
        public int TxTotalBytes;
        /// <summary>
        /// Total Check Sum of data to be flash,used internally
        /// to hold the count
        /// </summary>
        public int csAdd;
        /// <summary>
        /// A trace of traffic: the next slot gets 1 for each ACK handled by the STM32 handler and 0
        /// for each frame sent. The index goes up by one per event and wraps to 0 at the end of the array.
        /// </summary>
        public int rxtx_Check_count = 0;
        /// <summary>
        /// With 65536 slots, a run longer than that many sends and ACKs overwrites its oldest
        /// entries.
        /// </summary>
        public byte[] rxtx_Check_byte = new byte[65536];
        /// <summary>
        /// Last value written into the trace: 0 after a send, 1 after an ACK handled by the STM32
        /// handler.
        /// </summary>
        public byte rxtx_Check = 0;

        public string Receive_Byte;
        public int restbyte;
        #region padding Variable
        StringBuilder sb = new StringBuilder();
        #endregion
        /// <summary>
        /// Chooses which half of a receive handler reads the next reply. False selects the
        /// programming state machine. True selects the queries and the error, erase and
        /// configuration replies decoded by State.Special_cmd_State. Within this class it is set
        /// true only when a hardware NACK arrives.
        /// </summary>
        public bool Special_cmd = false;
        private State _state = new State();
        /// <summary>
        /// progress bar value object.
        /// </summary>
        public int pgbvalue;

        private DataGridViewModel dgvm = new DataGridViewModel();
        #endregion

        #region DataReceived Method 
        /// <summary>
        /// Reads what the port holds into BufferRX at RxCount and advances RxCount, for both receive
        /// handlers. The read is limited to the free space left in BufferRX, so a long reply cannot
        /// write past its 65536 bytes. Any extra bytes stay in the port's input buffer.
        /// </summary>
        private void Read_Into_BufferRX()
        {
            int RxBytes = this.BytesToRead;
            // Free space after the bytes already stored. For example, with RxCount at 65530 at
            // most 6 more bytes are taken on this event.
            int rxSpace = this.BufferRX.Length - (int)RxCount;
            if (RxBytes > rxSpace)
            {
                RxBytes = rxSpace;
            }
            // When the buffer is full RxBytes is 0 and Read is skipped, so RxCount stays at 65536.
            if (RxBytes > 0)
            {
                // Read can return fewer bytes than requested, so its return value, not
                // BytesToRead, is what advances RxCount.
                RxBytes = this.Read(this.BufferRX, (int)RxCount, RxBytes);
            }
            RxCount += (uint)RxBytes;
        }

        /// <summary>
        /// Serial Data Buffer Read
        /// STM32 gets generated when the data buffer contain
        /// predefined byte count to be read ,default is one.
        /// Status is returned by this event handler.
        /// </summary>
        private void Serial_DataReceived_STM32(object sender, SerialDataReceivedEventArgs e)
        {
            #region for variable in serial data receiced 
            // Runs Windows Forms message processing on the thread raising DataReceived before the
            // reply is read.
            System.Windows.Forms.Application.DoEvents();
            IOFlasher_Timer tmr = new IOFlasher_Timer(this);

            // Appends to whatever earlier events stored since the last send. A reply split over
            // several events therefore builds up in BufferRX from index 0, and each event re-runs
            // the checks below on the larger total.
            Read_Into_BufferRX();
            // The shared IOFlasher_Timer.commandRetry_Counter goes back to 5 on every received
            // chunk, whatever its content.
            IOFlasher_Timer.commandRetry_Counter = 5;
            byte[] dump_rx_d = BufferRX;//check the byte to contain ul data for dumping byte to be printed
#endregion

            // While Special_prev_State is 1, the bytes received so far are written to dump.txt in
            // the working directory. File.WriteAllBytes replaces the file on each event, so it
            // ends up holding the longest prefix received.
            if (State.Special_prev_State == 1)
            {
                byte[] expdump = clsCommon.fromLoc(BufferRX, 0, (int)RxCount);
                File.WriteAllBytes("dump.txt", expdump);
            }
            #region Command send state machine
            // Special_cmd false: the reply is read as the answer to the last frame of the
            // programming state machine.
            if (!Special_cmd)
            {   
            // A reply counts as ACK only if byte 1 is not NACK_HW. For example, 79 99 falls
            // through to the hardware NACK branch below.
            if (this.BufferRX[0] == CMDREPLY.ACK && this.BufferRX[1] != CMDREPLY.NACK_HW)
            {
                // Records the ACK in the trace at the current slot and moves the index on,
                // wrapping at the array end.
                rxtx_Check = 1;
                rxtx_Check_byte[rxtx_Check_count] = rxtx_Check;
                rxtx_Check_count = (rxtx_Check_count + 1) % rxtx_Check_byte.Length;
                // Each ACK builds and sends the frame for State.Current_State. The ACK to that
                // frame then drives the next step, so the target paces the transfer one frame at a
                // time.
                switch (State.Current_State)
                {
                    // Flash region: Counter and FlashBuffer.Data_Byte_cntr both count bytes
                    // already sent from Config_Model.Flash_Buffer, and Mem_Adr2Send is the target
                    // address of the next packet.
                    case State.SEND_FLASH_DATA:
                        State.Previous_State = State.SEND_FLASH_DATA;
                        // The shared header array is rewritten on every frame because the
                        // error-read, error-clear and exit frames overwrite its type and command
                        // bytes.
                        FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = CMDTYPE.CMD_ADDR_DATA;
                        FlashBuffer.header[3] = CMD_ID.WRITE_CMD;
                        // Counter returns to 0 after the last packet of a region, so within a run
                        // this test fails only if Counter has moved past flshbuffer_length.
                        if (Counter <= FlashBuffer.flshbuffer_length)
                        {
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            // The address is four bytes in BitConverter's machine byte order,
                            // little-endian on x86 and x64.
                            byte[] Addr = BitConverter.GetBytes(Convert.ToInt32(FlashBuffer.Mem_Adr2Send));//BRQ_Adr_w
                            FlashBuffer.TX_Serial_Data.AddRange(Addr);
                            // Full packets go out while at least one more packet of data would
                            // remain after them. With flshbuffer_length 1000 and Data_Pkt_size
                            // 256, full packets leave Counter at 256, 512 and 768. Since 768 is
                            // not below 744, the next packet is the last and carries 1000 - 768 =
                            // 232 bytes.
                            if (Counter < (FlashBuffer.flshbuffer_length - FlashBuffer.Data_Pkt_size))
                            {
                                // Two-byte length in machine byte order. Convert.ToInt16 throws
                                // OverflowException above 32767.
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.Data_Pkt_size));
                                FlashBuffer.TX_Serial_Data.AddRange(len);
                                byte[] temp_data = clsCommon.fromLoc(Config_Model.Flash_Buffer, FlashBuffer.Data_Byte_cntr, FlashBuffer.Data_Pkt_size);

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                // Address, buffer offset and Counter all advance by the packet
                                // size, keeping the target address and the source slice in step.
                                FlashBuffer.Mem_Adr2Send = FlashBuffer.Mem_Adr2Send + FlashBuffer.Data_Pkt_size;
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + FlashBuffer.Data_Pkt_size;
                                Counter = Counter + FlashBuffer.Data_Pkt_size;

                            }
                            else
                            {
                                // The last packet takes whatever remains from Data_Byte_cntr. This
                                // is also the only packet when the region is shorter than one
                                // packet: 100 bytes with packets of 256 gives 0 < -156 false and a
                                // single 100-byte packet.
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.flshbuffer_length - FlashBuffer.Data_Byte_cntr));
                                FlashBuffer.TX_Serial_Data.AddRange(len);
                                // The count used for the slice and the cursor is the text
                                // clsCommon.fromLoc returns for the two length bytes, parsed back
                                // with Convert.ToInt32, so it follows what the length field holds.
                                string datacount = clsCommon.fromLoc(len, 0, 2, false, 1, "{0:F0}");
                                byte[] temp_data = clsCommon.fromLoc(Config_Model.Flash_Buffer, FlashBuffer.Data_Byte_cntr, Convert.ToInt32(datacount));

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + Convert.ToInt32(datacount);
                                // Counter and Data_Byte_cntr restart at 0 so the next region reads
                                // its own buffer from the start. The new state set below takes
                                // effect on the ACK to this last packet.
                                Counter = 0;
                                FlashBuffer.Data_Byte_cntr = 0;
                                // The next region is picked in the order EEPROM, option bytes,
                                // protect, exit, by comparing the Config_Model strings with "255".
                                // flash_tab true skips both the EEPROM and the option bytes, and
                                // the EEPROM is also skipped when EEPROMSIZE is "0".
                                if (Config_Model.POEEPROMMem == "255" && !Config_Model.flash_tab && Config_Model.EEPROMSIZE != "0")
                                {
                                    // EEPROMADDRESS is hex text, so "4000" gives 0x4000. int.Parse
                                    // throws FormatException on text that is not hex.
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber);

                                    FlashBuffer.EE_Rom_buffer_length = Config_Model.EEPROM_Buffer.Length;

                                    State.Current_State = State.SEND_EEPROM_DATA;
                                }
                                else if (Config_Model.POOptionByte == "255" && !Config_Model.flash_tab)
                                {
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.OPTIONBYTEADDRESS, System.Globalization.NumberStyles.HexNumber);

                                    FlashBuffer.Opt_Byte_lenth = Config_Model.Option_byte_Buffer.Length;

                                    State.Current_State = State.SEND_OPTION_BYTE_DATA;
                                }
                                else if(Config_Model.PRSAP == "255" && Config_Model.PMOnline == "255")
                                {
                                    State.Current_State =State.SEND_PROTECT_CMD; 
                                }
                            else
                                {
                                    State.Current_State = State.SEND_EXIT;
                                }

                            }
                            // The checksum covers everything staged so far, header through last
                            // data byte. The footer is added after it and is not covered.
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            // pgbvalue is passed unchanged here; in this class it is only set back
                            // to 0 in RESTART_NEW_PROG.
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            // send empties the port's input buffer and sets RxCount to 0 before
                            // writing, so the ACK to this packet is stored from BufferRX[0].
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                        }
                        break;
                    // Same packet scheme as flash, reading Config_Model.EEPROM_Buffer up to
                    // EE_Rom_buffer_length, which the flash step set from that buffer's length
                    // before switching here.
                    case State.SEND_EEPROM_DATA:
                        State.Previous_State = State.SEND_EEPROM_DATA;
                        FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = CMDTYPE.CMD_ADDR_DATA;
                        FlashBuffer.header[3] = CMD_ID.WRITE_CMD;
                        // Counter here counts EEPROM bytes sent and was reset to 0 when the flash
                        // region ended.
                        if (Counter <= FlashBuffer.EE_Rom_buffer_length)
                        {
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte[] Addr = BitConverter.GetBytes(Convert.ToInt32(FlashBuffer.Mem_Adr2Send));//BRQ_Adr_w
                            FlashBuffer.TX_Serial_Data.AddRange(Addr);
                            if (Counter < (FlashBuffer.EE_Rom_buffer_length - FlashBuffer.Data_Pkt_size))
                            {
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.Data_Pkt_size));
                                FlashBuffer.TX_Serial_Data.AddRange(len);

                                byte[] temp_data = clsCommon.fromLoc(Config_Model.EEPROM_Buffer, FlashBuffer.Data_Byte_cntr, FlashBuffer.Data_Pkt_size);

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                FlashBuffer.Mem_Adr2Send = FlashBuffer.Mem_Adr2Send + FlashBuffer.Data_Pkt_size;
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + FlashBuffer.Data_Pkt_size;
                                Counter = Counter + FlashBuffer.Data_Pkt_size;

                            }
                            else
                            {
                                // Last EEPROM packet. For example, EE_Rom_buffer_length 640 with
                                // packets of 256 sends 256, 256, then 640 - 512 = 128 bytes.
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.EE_Rom_buffer_length - FlashBuffer.Data_Byte_cntr));
                                FlashBuffer.TX_Serial_Data.AddRange(len);

                                string datacount = clsCommon.fromLoc(len, 0, 2, false, 1, "{0:F0}");
                                byte[] temp_data = clsCommon.fromLoc(Config_Model.EEPROM_Buffer, FlashBuffer.Data_Byte_cntr, Convert.ToInt32(datacount));

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + Convert.ToInt32(datacount);
                                Counter = 0;
                                FlashBuffer.Data_Byte_cntr = 0;
                                // After the EEPROM the order is option bytes, protect, exit.
                                // EEPROM_tab true skips the option bytes.
                                if (Config_Model.POOptionByte == "255" && !Config_Model.EEPROM_tab)
                                {
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.OPTIONBYTEADDRESS, System.Globalization.NumberStyles.HexNumber);

                                    FlashBuffer.Opt_Byte_lenth = Config_Model.Option_byte_Buffer.Length;

                                    State.Current_State = State.SEND_OPTION_BYTE_DATA;
                                }
                                else if(Config_Model.PRSAP == "255" && Config_Model.PMOnline == "255")
                                {
                                    State.Current_State = State.SEND_PROTECT_CMD; 
                                }
                            else
                                {
                                    State.Current_State = State.SEND_EXIT;
                                }

                            }
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                        }
                        break;
                    // Option bytes go out in frames with no separate address or length fields. The
                    // 10 bytes after the header come straight from Option_byte_Buffer, and Counter
                    // counts frames, not bytes.
                    case State.SEND_OPTION_BYTE_DATA:
                        State.Previous_State = State.SEND_OPTION_BYTE_DATA;
                        FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = CMDTYPE.CMD_ADDR_DATA;
                        FlashBuffer.header[3] = CMD_ID.WRITE_CMD;
                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                        byte[] Senddata = new byte[10];

                     // With PRSAP at "255", modify_protection runs before every option-byte frame
                     // and changes Option_byte_Buffer in place, so the change remains in the
                     // buffer after the run.
                     if (Config_Model.PRSAP == "255")
                            {
                                modify_protection();
                            }

                        // Takes the 10 bytes at Data_Byte_cntr, which starts at 0 after the
                        // previous region and grows by 10 per frame. Frame 1 sends bytes 0-9 and
                        // frame 2 sends bytes 10-19.
                        byte[] temp_data1 = clsCommon.fromLoc(Config_Model.Option_byte_Buffer, FlashBuffer.Data_Byte_cntr, 10);
                        Senddata = temp_data1;

                        FlashBuffer.TX_Serial_Data.AddRange(Senddata);
                        FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + 10;
                        Counter++;

                        byte csbyte1 = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(csbyte1);
                        FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                        DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                        send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                        // OPTIONSIZE is hex text giving the frame count, so "2" stops after two
                        // frames and "A" after ten. Unlike the data regions, the state moves to
                        // SEND_EXIT right after the last frame is sent, so that frame's ACK
                        // triggers the exit command.
                        if (Counter >= (Convert.ToInt32(Config_Model.OPTIONSIZE, 16)))
                        {
                            State.Current_State = State.SEND_EXIT;
                            Counter = 0; FlashBuffer.Opt_Start_Address = 0;


                        }
                        break;
                    // The next state is set before the frame is built. The frame is 49 4F 01 45
                    // with checksum and footer and carries no address or data; its ACK leads to
                    // the exit command.
                    case State.SEND_PROTECT_CMD:
                            State.Previous_State = State.SEND_PROTECT_CMD;
                            State.Current_State = State.SEND_EXIT;
                            FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                            FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                            FlashBuffer.header[2] = CMDTYPE.CMD_NO_ADDR_NO_DATA;
                            FlashBuffer.header[3] = CMD_ID.PROTECT_TARGET_CMD;
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte csbyte3 = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte3);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                        break;
                    // The exit command is sent here, and its ACK is handled by RESTART_NEW_PROG,
                    // which reports completion.
                    case State.SEND_EXIT:
                        State.Previous_State = State.SEND_EXIT;
                        State.Current_State = State.RESTART_NEW_PROG;
                        // PMOnline "0" sends Exit_Offline_Prog; any other value sends
                        // Exit_online_Prog.
                        if (Config_Model.PMOnline == "0")
                        {
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            Send_CMD_Type1_fun(CMDID.Exit_Offline_Prog);
                        }
                        else
                        {
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            Send_CMD_Type1_fun(CMDID.Exit_online_Prog);
                        }
                        break;
                    // Reached on the ACK to the exit command. It clears the progress value, parks
                    // the machine in DEFAULT and clears IOFlasher_Timer.Prog_Btn_Pressed before
                    // showing the completion message.
                    case State.RESTART_NEW_PROG:
                        pgbvalue = 0;
                        DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                        State.Previous_State = State.RESTART_NEW_PROG;
                        State.Current_State = State.DEFAULT;
                        IOFlasher_Timer.Prog_Btn_Pressed = false;

                        DB9.GlobleClass.uc_MainWindow.ShowMessage("Chip Program complete !", "IO-Flasher");
                        DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Succesfully programed.");
                        DB9.GlobleClass.uc_MainWindow.Restart_Progressbar(0);
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    // An ACK in DEFAULT sends nothing and changes no state.
                    case State.DEFAULT:
                        break;
                }
            }
            else if (this.BufferRX[0] == CMDREPLY.NACK_CMD && this.BufferRX[1] != CMDREPLY.NACK_HW)
            {
                RxReceived = true;
                switch (State.Previous_State)
                {
                    #region NO_COMMAND
                    case State.NO_COMMAND:
                        break;
                    #endregion
                    #region SEND_FLASH_DATA
                    case State.SEND_FLASH_DATA:
                        break;
                    #endregion
                    #region SEND_EEPROM_DATA
                    case State.SEND_EEPROM_DATA:
                        break;
                    #endregion
                    #region SEND_OPTION_BYTE_DATA
                    case State.SEND_OPTION_BYTE_DATA:
                        break;
                        #endregion
                }
            }
              else if(this.BufferRX[0] == CMDREPLY.NACK_HW || this.BufferRX[1] == CMDREPLY.NACK_HW)
                {
                            Special_cmd = true;
                            State.Special_cmd_State = (int)Special_CMD_Type.ErrorCMd;
                            FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                            FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                            FlashBuffer.header[2] = CMDTYPE.CMD_NO_ADDR_NO_DATA;
                            FlashBuffer.header[3] = CMD_ID.RD_ERROR_CMD;
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                
                }
            }
            #endregion
            #region IO-Flasher Cmd  
            else
            {
                // Special mode: State.Special_cmd_State names the query the reply answers.
                // ReadSerialCMD, ReadVoltageCMD, ReadChipCounterCMD and ReadIO_FlasherCMD clear
                // Special_cmd on the first event even if no 0x49 has arrived yet. ErrorCMd and
                // case 10 keep Special_cmd set until one has.
                switch (State.Special_cmd_State)
                {
                    #region case Special_CMD_Type.ErrorCMd: 
                    case (int)Special_CMD_Type.ErrorCMd:
                        // BitConverter.ToString turns the whole 65536-byte buffer into text such
                        // as "49-4F-01", so Contains("49") is true when any byte equals 0x49,
                        // including bytes past RxCount left from earlier replies. The dashes stop
                        // a match from spanning two bytes.
                        string Error_nack_Cmd = System.BitConverter.ToString(BufferRX);
                        if (Error_nack_Cmd.Contains("49"))
                        {
                            // cls_Error_State.Check_Error_Codes_info turns the reply into the
                            // message text shown to the user.
                            string ErrorString = cls_Error_State.Check_Error_Codes_info(BufferRX);
                            DB9.GlobleClass.uc_MainWindow.ShowMessageError(ErrorString, "IO-Flasher Error");
                            DB9.GlobleClass.uc_MainWindow.Restart_Progressbar(0);
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                            // Clears the target's errors, then waits for that command's reply in
                            // ClearErrorCmd, with ErrorCMd recorded as where it came from. Both
                            // states are set after the frame has been written.
                            Clear_IO_Flasher_Error_Cmd();
                            State.Special_cmd_State = ((int)Special_CMD_Type.ClearErrorCmd);
                            State.Special_prev_State = (int)Special_CMD_Type.ErrorCMd;
                        }
                        break;
                    #endregion
                    #region case Special_CMD_Type.ClearErrorCmd: 
                    // Shared landing state for error clear, erase, stored-configuration reads and
                    // block rewrites. Special_prev_State says which of them the reply answers.
                    case (int)Special_CMD_Type.ClearErrorCmd:
                        // Only byte 1 is tested, so any reply whose second byte is not NACK_HW is
                        // handled here, whatever its first byte.
                        if (this.BufferRX[1] != CMDREPLY.NACK_HW)
                        {
                            if (State.Special_prev_State == (int)Special_CMD_Type.ErraseIO_FlashCmd)
                            {
                                DB9.GlobleClass.uc_MainWindow.ShowMessage("IO-Flasher Successfully Erased", "IO-Flasher Erased");
                                State.Special_prev_State = (int)Special_CMD_Type.ClearErrorCmd;
                                DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("IO-Flasher Successfully Erased.");

                                #region Remove grid configuration
                                Special_cmd = false;
                                // Erasing a slot swaps its grid entry for a 4731-byte placeholder
                                // filled with spaces (0x20), with the slot index at byte 500. This
                                // keeps the list the same length and the positions stable. An
                                // erase from the Erase window has no list of blocks open.
                                if (FlashBuffer.Selected_Index < Config_Model.Read_Config_Buff.Count)
                                {
                                    byte[] Dummy_Buf = new byte[4731];
                                    for (int i1 = 0; i1 < 4731; i1++)
                                        Dummy_Buf[i1] = 0x20;
                                    Dummy_Buf[500] = Convert.ToByte(FlashBuffer.Selected_Index);
                                    Config_Model.Read_Config_Buff.RemoveAt(FlashBuffer.Selected_Index);
                                    Config_Model.Read_Config_Buff.Insert(FlashBuffer.Selected_Index, Dummy_Buf);
                                    DB9.GlobleClass.readStm32.DataGrid_Update();
                                }
                                #endregion
                            }
                            else if (State.Special_prev_State == (int)Special_CMD_Type.ReadConfigCmd)
                            {
                                // The first configuration reply blocks this receive thread for 500
                                // ms and sets Show_Pprgress_bar, so later replies skip the wait.
                                if(!Config_Model.Show_Pprgress_bar)
                                {
                                     System.Threading.Thread.Sleep(500);
                                     Config_Model.Show_Pprgress_bar = true;
                                }

                                // A stored block starts with the 49 4F header. An ACK instead gets
                                // a placeholder entry in the branch below.
                                if (BufferRX[0] == HAEDER_FOOTER.HEADER0 && BufferRX[1] == HAEDER_FOOTER.HEADER1)
                                {
                                    // Nothing is taken until RxCount reaches Config_Buffer.Length
                                    // - 5. Until then each event appends more bytes and comes back
                                    // to this test.
                                    if (RxCount >= ((Config_Model.Config_Buffer.Length - 5)))
                                    {
                                        string msb = System.BitConverter.ToString(BufferRX);
                                        msb = msb.Replace("-", "");
                                        byte[] byteData = ConfigurationCMD.StringToByteArray(msb);
                                        // Bytes 4 and 5 hold the data length. The block kept is
                                        // that length plus 8 bytes of framing: 49 4F, type,
                                        // command, two length bytes, checksum and footer. A length
                                        // of 4723 gives 4731 bytes, the size of the placeholder
                                        // entries.
                                        string lenbyte = clsCommon.fromLoc(byteData, 4, 2, false, 1, "{0:F0}");
                                        Special_cmd = false;
                                        byte[] tempBufRX = clsCommon.fromLoc(BufferRX, 0, Convert.ToInt16(lenbyte) + 8);
                                        Config_Model.Read_Config_Buff.Add(tempBufRX);
                                        Config_Model.Config_Buffertest = tempBufRX;
                                        // The Pro Plus STM32 is read block by block.
                                        // Block_No_Counter counts blocks stored, and the new count
                                        // is passed to Update_Read_Config_Data until it reaches
                                        // NO_OF_BLOCK, when the bar closes and the grid refreshes.
                                        // Any other device type is treated as a single block.
                                        if (Config_Model.Real_Device_Type == ConstantData.IO_Flasher_Pro_Plus_Stm32)
                                        {
                                            FlashBuffer.Block_No_Counter++;
                                            if (FlashBuffer.Block_No_Counter < FlashBuffer.NO_OF_BLOCK)
                                            {
                                                DB9.GlobleClass.wn_pbar.Update_Progressbar(FlashBuffer.Block_No_Counter);
                                                DB9.GlobleClass.uc_MainWindow.Update_Read_Config_Data(FlashBuffer.Block_No_Counter);
                                            }
                                            else
                                            {
                                                DB9.GlobleClass.wn_pbar.Progressbar_close();
                                                DB9.GlobleClass.uc_MainWindow.Update_Config_data_Grid();
                                            }
                                        }
                                        else
                                        {
                                        
                                          DB9.GlobleClass.uc_MainWindow.Update_Config_data_Grid();
                                        DB9.GlobleClass.wn_pbar.Progressbar_close();
                                        }
                                    }
                                }
                                else if (BufferRX[0] == CMDREPLY.ACK)
                                {
                                    // An ACK instead of a block stores a 4731-byte placeholder of
                                    // 0x20 with the block number at byte 500, so Read_Config_Buff
                                    // keeps one entry per block position.
                                    byte[] tempBufRX = new byte[4731];
                                    for (int i = 0; i < 4731; i++)
                                        tempBufRX[i] = 0x20;
                                    tempBufRX[500] = Convert.ToByte(FlashBuffer.Block_No_Counter);
                                    Config_Model.Read_Config_Buff.Add(tempBufRX);
                                    if (Config_Model.Real_Device_Type == ConstantData.IO_Flasher_Pro_Plus_Stm32)
                                    {
                                        FlashBuffer.Block_No_Counter++;
                                        if (FlashBuffer.Block_No_Counter < FlashBuffer.NO_OF_BLOCK)
                                        {
                                            DB9.GlobleClass.wn_pbar.Update_Progressbar(FlashBuffer.Block_No_Counter);
                                            DB9.GlobleClass.uc_MainWindow.Update_Read_Config_Data(FlashBuffer.Block_No_Counter);
                                        }
                                        else
                                        {
                                            DB9.GlobleClass.wn_pbar.Progressbar_close();
                                            DB9.GlobleClass.uc_MainWindow.Update_Config_data_Grid();

                                        }
                                    }
                                    else
                                    {
                                    // On devices other than the Pro Plus STM32, an ACK means the
                                    // single read found nothing, and the user is told so.
                                    DB9.GlobleClass.wn_pbar.Progressbar_close();
                                    DB9.GlobleClass.uc_MainWindow.ShowMessage("No offline configration saved in IO-Flasher !","IO-Flasher");
                                     DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("No offline configration saved in IO-Flasher !");
                                    }
                                }
                                DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                            }
                            else if (State.Special_prev_State == (int)Special_CMD_Type.write_Configdataisble_cmd)
                            {
                                string msb = System.BitConverter.ToString(BufferRX);
                                msb = msb.Replace("-", "");
                                byte[] byteData = ConfigurationCMD.StringToByteArray(msb);
                                string lenbyte = clsCommon.fromLoc(byteData, 4, 2, false, 1, "{0:F0}");

                              if (msb.Contains("49"))
                               {
                                    Special_cmd = false;
                                    byte[] tempBufRX = clsCommon.fromLoc(BufferRX, 0, Convert.ToInt16(lenbyte) + 8);
                                    // RemoveAt throws ArgumentOutOfRangeException when
                                    // Selected_Index is not below Read_Config_Buff.Count.
                                    Config_Model.Read_Config_Buff.RemoveAt(FlashBuffer.Selected_Index);
                                    Config_Model.Read_Config_Buff.Insert(FlashBuffer.Selected_Index, tempBufRX);
                                    DB9.GlobleClass.uc_MainWindow.Update_Config_data_Grid();
                                }
                                else
                                {
                                    DB9.GlobleClass.uc_MainWindow.ShowMessage("No offline configration saved in IO-Flasher !","IO-Flasher");
                                     DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("No offline configration saved in IO-Flasher !");

                                    this.Clear_IO_Flasher_Error_Cmd();
                                    State.Special_cmd_State = ((int)Special_CMD_Type.ClearErrorCmd);
                                }
                                DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                            }
                            // Every reply taken by this branch, complete or not, ends by setting
                            // Previous_State and Current_State to RESTART_NEW_PROG and clearing
                            // Prog_Btn_Pressed. If Special_cmd is false by then, the next ACK runs
                            // the RESTART_NEW_PROG step with its completion message.
                            State.Previous_State = State.RESTART_NEW_PROG;
                            State.Current_State = State.RESTART_NEW_PROG;
                            IOFlasher_Timer.Prog_Btn_Pressed = false;
                        }
                        else if (this.BufferRX[0] == CMDREPLY.NACK_CMD && this.BufferRX[1] != CMDREPLY.NACK_HW)
                        {
                            DB9.GlobleClass.uc_MainWindow.ShowMessage("Not able to communicate with IO-FLASHER ", "Software Error");
                            DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Not able to communicate with IO-FLASHER.");
                       
                        }
                        else if (this.BufferRX[0] == CMDREPLY.NACK_HW || this.BufferRX[1] == CMDREPLY.NACK_HW)
                        {
                            // A hardware NACK here starts the error read again, as in programming
                            // mode.
                            Special_cmd = true;

                            State.Special_cmd_State = (int)Special_CMD_Type.ErrorCMd;
                            FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                            FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                            FlashBuffer.header[2] = CMDTYPE.CMD_NO_ADDR_NO_DATA;
                            FlashBuffer.header[3] = CMD_ID.RD_ERROR_CMD;
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();

                        }
                       
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadSerialCMD:
                    // Bytes 6 to 13 hold the serial number, shown with the last byte first. Reply
                    // bytes 01 02 03 04 05 06 07 08 display as 0x0807060504030201.
                    case (int)Special_CMD_Type.ReadSerialCMD:
                        string Ser_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (Ser_cmd.Contains("49"))
                        {
                            byte[] tempData = clsCommon.fromLoc(BufferRX, 6, 8);
                            byte[] tempData1  = new byte[8];
                            tempData1[0] = tempData[7];
                            tempData1[1] = tempData[6];
                            tempData1[2] = tempData[5];
                            tempData1[3] = tempData[4];
                            tempData1[4] = tempData[3];
                            tempData1[5] = tempData[2];
                            tempData1[6] = tempData[1];
                            tempData1[7] = tempData[0];
                            Config_Model.Real_data_display = System.BitConverter.ToString(tempData1);
                            Config_Model.Real_data_display = Config_Model.Real_data_display.Replace("-", "");
                            Config_Model.Real_data_display = "0x" + Config_Model.Real_data_display;
                            // isMainEnanle sends the reading to the main window and log; otherwise
                            // it goes to the monitor window's serial box.
                            if (Config_Model.isMainEnanle)
                            {
                                DB9.GlobleClass.uc_MainWindow.Update(Config_Model.Real_data_display);
                                DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Read Serial No " + Config_Model.Real_data_display); 
                            }
                            else
                                DB9.GlobleClass.wn_Monitor.Update(DB9.GlobleClass.wn_Monitor.txbrdserial, Config_Model.Real_data_display);
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        }
                        else
                        {
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        }
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadVoltageCMD:
                    // The two bytes at offset 6 go to clsCommon.fromLoc with factor 0.01 and
                    // format {0:F1}, so the text has one decimal place, followed by three spaces
                    // and Volt.
                    case (int)Special_CMD_Type.ReadVoltageCMD:
                        string Vol_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (Vol_cmd.Contains("49"))
                        {
                            byte[] tempData = clsCommon.fromLoc(BufferRX, 6, 2);
                            Config_Model.Real_data_display = clsCommon.fromLoc(tempData, 0, 2, false, 0.01, "{0:F1}") + "   Volt";
                            DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Read Voltage " + Config_Model.Real_data_display);

                            if (Config_Model.isMainEnanle)
                            {
                                DB9.GlobleClass.uc_MainWindow.Update_targetvolt(Config_Model.Real_data_display);
                            }
                            else
                                DB9.GlobleClass.wn_Monitor.Update(DB9.GlobleClass.wn_Monitor.txbrdtarvolt, Config_Model.Real_data_display);
                        }
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadChipCounterCMD:
                    // Four bytes are copied from offset 6, but only the first two are formatted.
                    // The {0:00} format pads a value such as 7 to 07.
                    case (int)Special_CMD_Type.ReadChipCounterCMD:
                        string Count_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (Count_cmd.Contains("49"))
                        {
                            byte[] tempData = clsCommon.fromLoc(BufferRX, 6, 4);
                            Config_Model.Real_data_display = clsCommon.fromLoc(tempData, 0, 2, false, 1, "{0:00}");
                            if (Config_Model.isMainEnanle)
                            {
                                DB9.GlobleClass.uc_MainWindow.Update_chipcount(Config_Model.Real_data_display);
                                DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Read Chip Count " + Config_Model.Real_data_display);
                             
                            }
                            else
                                DB9.GlobleClass.wn_Monitor.Update(DB9.GlobleClass.wn_Monitor.txbrdcpcount, Config_Model.Real_data_display);
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        }
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadIO_FlasherCMD:
                    // The 39 bytes from offset 6 are read as characters: the first 27 become
                    // Real_Device_Type and the next 5 Real_Version_No.
                    case (int)Special_CMD_Type.ReadIO_FlasherCMD:
                        string IO_Flasher_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (IO_Flasher_cmd.Contains("49"))
                        {
                            byte[] tempData_data = clsCommon.fromLoc(BufferRX, 6, 39);
                            Config_Model.Real_Device_Type = clsCommon.fromLoc_byte_to_char(tempData_data, 0, 27, false, 1, "{0:00}");
                            Config_Model.Real_Version_No = clsCommon.fromLoc_byte_to_char(tempData_data, 27, 5, false, 1, "{0:00}");

                            // A version containing XXX calls Update_firmware instead of showing
                            // the header and reading the serial number.
                            if (Config_Model.Real_Version_No.Contains("XXX"))
                            {
                                DB9.GlobleClass.uc_MainWindow.Update_firmware();
                            }
                            else
                            {
                                DB9.GlobleClass.uc_MainWindow.Update_MinWindow_Header(Config_Model.Real_Device_Type + "[" + Config_Model.Real_Version_No + "]");
                                // Read_Serial_No is called here only after a device-type reply
                                // whose version lacks XXX.
                                DB9.GlobleClass.uc_MainWindow.Read_Serial_No();
                            }
                        }
                        else { }
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    #endregion
                    // In this handler, stored-configuration replies are decoded under
                    // ClearErrorCmd when Special_prev_State is ReadConfigCmd. A reply in this
                    // state is ignored and Special_cmd stays set.
                    case (int)Special_CMD_Type.ReadConfigCmd:
                        break;
                    #region serial number query
                    // C# rejects duplicate case labels, so 10 differs from every Special_CMD_Type
                    // value used above. Once a reply holds 0x49, four bytes from offset 6 are
                    // formatted with {0:F0} and parsed as an int, which throws if the text is not
                    // a whole number in int range.
                    case 10:
                        string Read_serialno = System.BitConverter.ToString(BufferRX);
                        if (Read_serialno.Contains("49"))
                        {
                            Special_cmd = false;
                            byte[] tempBufRX = clsCommon.fromLoc(BufferRX, 6, 8);
                            Config_Model.Real_data_display = clsCommon.fromLoc(tempBufRX, 0, 4, true, 1, "{0:F0}");
                            int i;
                            i = Convert.ToInt32(Config_Model.Real_data_display);

                        }
                        else { }
                        break;
                    #endregion
                }
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// Same protocol as the STM32 handler, with these differences: packets use
        /// Data_Pkt_size_stm8, there is no dump file or ACK trace, there is no separate protect
        /// step, option bytes go out as WR_BYTE_CMD frames of 7 bytes, and stored configuration is
        /// decoded directly under ReadConfigCmd.
        /// </summary>
        private void Serial_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            #region for variable in serial data receiced 
            System.Windows.Forms.Application.DoEvents();  
                 
            IOFlasher_Timer tmr = new IOFlasher_Timer(this);

            Read_Into_BufferRX();
            IOFlasher_Timer.commandRetry_Counter = 5;
            byte[] dump_rx_d = BufferRX;//check the byte to contain ul data for dumping byte to be printed
#endregion

            #region Command send state machine
            if (!Special_cmd)
            {   
            if (this.BufferRX[0] == CMDREPLY.ACK && this.BufferRX[1] != CMDREPLY.NACK_HW)
            {
                switch (State.Current_State)
                {
                    case State.SEND_FLASH_DATA:
                        State.Previous_State = State.SEND_FLASH_DATA;
                        FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = CMDTYPE.CMD_ADDR_DATA;
                        FlashBuffer.header[3] = CMD_ID.WRITE_CMD;
                        if (Counter <= FlashBuffer.flshbuffer_length)
                        {
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte[] Addr = BitConverter.GetBytes(Convert.ToInt32(FlashBuffer.Mem_Adr2Send));//BRQ_Adr_w
                            FlashBuffer.TX_Serial_Data.AddRange(Addr);
                            // Data_Pkt_size_stm8 replaces Data_Pkt_size. For example, 300 bytes
                            // with packets of 128 sends 128, 128, then 300 - 256 = 44 bytes.
                            if (Counter < (FlashBuffer.flshbuffer_length - FlashBuffer.Data_Pkt_size_stm8))
                            {
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.Data_Pkt_size_stm8));
                                FlashBuffer.TX_Serial_Data.AddRange(len);

                                byte[] temp_data = clsCommon.fromLoc(Config_Model.Flash_Buffer, FlashBuffer.Data_Byte_cntr, FlashBuffer.Data_Pkt_size_stm8);

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                FlashBuffer.Mem_Adr2Send = FlashBuffer.Mem_Adr2Send + FlashBuffer.Data_Pkt_size_stm8;
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + FlashBuffer.Data_Pkt_size_stm8;
                                Counter = Counter + FlashBuffer.Data_Pkt_size_stm8;

                            }
                            else
                            {
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.flshbuffer_length - FlashBuffer.Data_Byte_cntr));
                                FlashBuffer.TX_Serial_Data.AddRange(len);
                                string datacount = clsCommon.fromLoc(len, 0, 2, false, 1, "{0:F0}");
                                byte[] temp_data = clsCommon.fromLoc(Config_Model.Flash_Buffer, FlashBuffer.Data_Byte_cntr, Convert.ToInt32(datacount));

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + Convert.ToInt32(datacount);
                                Counter = 0;
                                FlashBuffer.Data_Byte_cntr = 0;
                                // Unlike the STM32 path, EEPROMSIZE is not checked: the EEPROM
                                // follows flash whenever POEEPROMMem is "255" and flash_tab is
                                // false.
                                if (Config_Model.POEEPROMMem == "255" && !Config_Model.flash_tab)
                                {
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.EEPROMADDRESS, System.Globalization.NumberStyles.HexNumber);

                                    FlashBuffer.EE_Rom_buffer_length = Config_Model.EEPROM_Buffer.Length;

                                    State.Current_State = State.SEND_EEPROM_DATA;
                                }
                                else if ((Config_Model.POOptionByte == "255") && !Config_Model.flash_tab || (Config_Model.PRSAP == "255"))
                                {
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.OPTIONBYTEADDRESS, System.Globalization.NumberStyles.HexNumber);

                                    FlashBuffer.Opt_Byte_lenth = Config_Model.Option_byte_Buffer.Length;
                                    State.Current_State = State.SEND_OPTION_BYTE_DATA;
                                }
                                else
                                {
                                    State.Current_State = State.SEND_EXIT;
                                }
                            }
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                        }
                        break;
                    case State.SEND_EEPROM_DATA:
                        State.Previous_State = State.SEND_EEPROM_DATA;
                        FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = CMDTYPE.CMD_ADDR_DATA;
                        FlashBuffer.header[3] = CMD_ID.WRITE_CMD;
                        if (Counter <= FlashBuffer.EE_Rom_buffer_length)
                        {
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte[] Addr = BitConverter.GetBytes(Convert.ToInt32(FlashBuffer.Mem_Adr2Send));//BRQ_Adr_w
                            FlashBuffer.TX_Serial_Data.AddRange(Addr);
                            if (Counter < (FlashBuffer.EE_Rom_buffer_length - FlashBuffer.Data_Pkt_size_stm8))
                            {
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.Data_Pkt_size_stm8));
                                FlashBuffer.TX_Serial_Data.AddRange(len);

                                byte[] temp_data = clsCommon.fromLoc(Config_Model.EEPROM_Buffer, FlashBuffer.Data_Byte_cntr, FlashBuffer.Data_Pkt_size_stm8);

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                FlashBuffer.Mem_Adr2Send = FlashBuffer.Mem_Adr2Send + FlashBuffer.Data_Pkt_size_stm8;
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + FlashBuffer.Data_Pkt_size_stm8;
                                Counter = Counter + FlashBuffer.Data_Pkt_size_stm8;

                            }
                            else
                            {
                                byte[] len = BitConverter.GetBytes(Convert.ToInt16(FlashBuffer.EE_Rom_buffer_length - FlashBuffer.Data_Byte_cntr));
                                FlashBuffer.TX_Serial_Data.AddRange(len);

                                string datacount = clsCommon.fromLoc(len, 0, 2, false, 1, "{0:F0}");
                                byte[] temp_data = clsCommon.fromLoc(Config_Model.EEPROM_Buffer, FlashBuffer.Data_Byte_cntr, Convert.ToInt32(datacount));

                                FlashBuffer.TX_Serial_Data.AddRange(temp_data);
                                FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + Convert.ToInt32(datacount);
                                Counter = 0;
                                FlashBuffer.Data_Byte_cntr = 0;

                                // Same rule after the EEPROM: PRSAP "255" on its own leads to the
                                // option-byte step, whatever EEPROM_tab holds.
                                if ((Config_Model.POOptionByte == "255") && !Config_Model.EEPROM_tab || (Config_Model.PRSAP == "255"))
                                {
                                    FlashBuffer.Mem_Adr2Send = int.Parse(Config_Model.OPTIONBYTEADDRESS, System.Globalization.NumberStyles.HexNumber);

                                    FlashBuffer.Opt_Byte_lenth = Config_Model.Option_byte_Buffer.Length;

                                    State.Current_State = State.SEND_OPTION_BYTE_DATA;
                                }
                                else
                                {
                                    State.Current_State = State.SEND_EXIT;
                                }

                            }
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                        }
                        break;
                    // Each option-byte frame carries 7 bytes under WR_BYTE_CMD instead of 10 under
                    // WRITE_CMD.
                    case State.SEND_OPTION_BYTE_DATA:
                        State.Previous_State = State.SEND_OPTION_BYTE_DATA;
                        FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                        FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                        FlashBuffer.header[2] = CMDTYPE.CMD_ADDR_DATA;
                        FlashBuffer.header[3] = CMD_ID.WR_BYTE_CMD;//option bye protection fix
                        FlashBuffer.TX_Serial_Data.Clear();
                        FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                        byte[] Senddata = new byte[7];//option bye protection fix

                        // When PRSAP_state is "255", the first option frame carries a fixed
                        // seven-byte payload. Its last byte is 0xAA for MCUTYPE 0, 1, 2, 4, 6, 8
                        // and 9, 0x00 for 5 and 7, and stays 0 for any other value because the new
                        // array starts zeroed. PRSAP_state is then set to "0", so this happens
                        // once per run.
                        if (Config_Model.PRSAP_state == "255")
                        {
                            Senddata[0] = 0x00;
                            Senddata[1] = 0x48;
                            Senddata[2] = 0x00;
                            Senddata[3] = 0x00;
                            Senddata[4] = 0x01;
                            Senddata[5] = 0x00;
                            if (Config_Model.MCUTYPE == "0" || Config_Model.MCUTYPE == "1" || Config_Model.MCUTYPE == "2" || Config_Model.MCUTYPE == "4" ||
                                Config_Model.MCUTYPE == "6" || Config_Model.MCUTYPE == "8" || Config_Model.MCUTYPE == "9")
                            {
                                Senddata[6] = 0xAA;
                            }
                            else if (Config_Model.MCUTYPE == "5" || Config_Model.MCUTYPE == "7")
                            {
                                Senddata[6] = 0x00;
                            }
                            Config_Model.PRSAP_state = "0";
                        }
                        else
                        {
                            byte[] temp_data1 = clsCommon.fromLoc(Config_Model.Option_byte_Buffer, FlashBuffer.Data_Byte_cntr, 7);
                            Senddata = temp_data1;
                        }

                        FlashBuffer.TX_Serial_Data.AddRange(Senddata);
                        // Data_Byte_cntr moves by 7 on both paths. After the fixed payload, the
                        // next frame therefore reads buffer bytes 7-13, not 0-6.
                        FlashBuffer.Data_Byte_cntr = FlashBuffer.Data_Byte_cntr + 7;
                        Counter++;

                        byte csbyte1 = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                        FlashBuffer.TX_Serial_Data.Add(csbyte1);
                        FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                        DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                        send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                        // Stops after OPTIONSIZE frames, read as hex and counting the fixed
                        // payload frame, or after the first frame when POOptionByte is "0", as
                        // when PRSAP alone routed the run here.
                        if (Counter >= (Convert.ToInt32(Config_Model.OPTIONSIZE, 16)) || Config_Model.POOptionByte == "0")
                        {
                            State.Current_State = State.SEND_EXIT;
                            Counter = 0; FlashBuffer.Opt_Start_Address = 0;


                        }
                        break;
                    case State.SEND_EXIT:
                        State.Previous_State = State.SEND_EXIT;
                        State.Current_State = State.RESTART_NEW_PROG;
                        if (Config_Model.PMOnline == "0")
                        {
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            Send_CMD_Type1_fun(CMDID.Exit_Offline_Prog);
                        }
                        else
                        {
                            DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                            Send_CMD_Type1_fun(CMDID.Exit_online_Prog);
                        }
                        break;
                    case State.RESTART_NEW_PROG:
                        pgbvalue = 0;
                        DB9.GlobleClass.uc_MainWindow.Update_Progressbar(pgbvalue);
                        State.Previous_State = State.RESTART_NEW_PROG;
                        State.Current_State = State.DEFAULT;
                        IOFlasher_Timer.Prog_Btn_Pressed = false;

                        DB9.GlobleClass.uc_MainWindow.ShowMessage("Chip Program complete !", "IO-Flasher");
                        DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Succesfully programed.");
                        DB9.GlobleClass.uc_MainWindow.Restart_Progressbar(0);
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    case State.DEFAULT:
                        break;
                }
            }
            else if (this.BufferRX[0] == CMDREPLY.NACK_CMD && this.BufferRX[1] != CMDREPLY.NACK_HW)
            {
                RxReceived = true;
                switch (State.Previous_State)
                {
                    #region NO_COMMAND
                    case State.NO_COMMAND:
                        break;
                    #endregion
                    #region SEND_FLASH_DATA
                    case State.SEND_FLASH_DATA:
                        break;
                    #endregion
                    #region SEND_EEPROM_DATA
                    case State.SEND_EEPROM_DATA:
                        break;
                    #endregion
                    #region SEND_OPTION_BYTE_DATA
                    case State.SEND_OPTION_BYTE_DATA:
                        break;
                        #endregion
                }
            }
             else if(this.BufferRX[0] == CMDREPLY.NACK_HW || this.BufferRX[1] == CMDREPLY.NACK_HW)
                {
                            Special_cmd = true;
                            State.Special_cmd_State = (int)Special_CMD_Type.ErrorCMd;
                            FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                            FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                            FlashBuffer.header[2] = CMDTYPE.CMD_NO_ADDR_NO_DATA;
                            FlashBuffer.header[3] = CMD_ID.RD_ERROR_CMD;
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
                
                }
            }
            #endregion
            #region IO-Flasher Cmd  
            else
            {
                switch (State.Special_cmd_State)
                {
                    #region case Special_CMD_Type.ErrorCMd: 
                    case (int)Special_CMD_Type.ErrorCMd:
                        string Error_nack_Cmd = System.BitConverter.ToString(BufferRX);
                        if (Error_nack_Cmd.Contains("49"))
                        {
                            string ErrorString = cls_Error_State.Check_Error_Codes_info(BufferRX);
                            DB9.GlobleClass.uc_MainWindow.ShowMessageError(ErrorString, "IO-Flasher Error");
                            DB9.GlobleClass.uc_MainWindow.Restart_Progressbar(0);
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                            Clear_IO_Flasher_Error_Cmd();
                            State.Special_cmd_State = ((int)Special_CMD_Type.ClearErrorCmd);
                            State.Special_prev_State = (int)Special_CMD_Type.ErrorCMd;
                        }
                        break;
                    #endregion
                    #region case Special_CMD_Type.ClearErrorCmd: 
                    // Here Special_cmd is cleared first, and only a true ACK (byte 0 ACK, byte 1
                    // not NACK_HW) ends the clear or erase. A command NACK reports the failure
                    // with Special_cmd already false, and a hardware NACK sets it again and
                    // restarts the error read.
                    case (int)Special_CMD_Type.ClearErrorCmd:
                            Special_cmd = false;
                       if (BufferRX[0] == CMDREPLY.ACK && BufferRX[1] != CMDREPLY.NACK_HW)
                        {
                            if (State.Special_prev_State == (int)Special_CMD_Type.ErraseIO_FlashCmd)
                            {
                                DB9.GlobleClass.uc_MainWindow.ShowMessage("IO-Flasher Successfully Erased", "IO-Flasher Erased");
                                State.Special_prev_State = (int)Special_CMD_Type.ClearErrorCmd;
                                DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("IO-Flasher Successfully Erased.");

                            }
                            State.Previous_State = State.RESTART_NEW_PROG;
                            State.Current_State = State.RESTART_NEW_PROG;
                            IOFlasher_Timer.Prog_Btn_Pressed = false;
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        }
                        else if (this.BufferRX[0] == CMDREPLY.NACK_CMD && this.BufferRX[1] != CMDREPLY.NACK_HW)
                        {
                            DB9.GlobleClass.uc_MainWindow.ShowMessage("Not able to communicate with IO-FLASHER", "Software Error");
                            DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Not able to communicate with IO-FLASHER.");
                       
                        }
                        else if (this.BufferRX[0] == CMDREPLY.NACK_HW || this.BufferRX[1] == CMDREPLY.NACK_HW)
                        {
                            Special_cmd = true;

                            State.Special_cmd_State = (int)Special_CMD_Type.ErrorCMd;
                            FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
                            FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
                            FlashBuffer.header[2] = CMDTYPE.CMD_NO_ADDR_NO_DATA;
                            FlashBuffer.header[3] = CMD_ID.RD_ERROR_CMD;
                            FlashBuffer.TX_Serial_Data.Clear();
                            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
                            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
                            FlashBuffer.TX_Serial_Data.Add(csbyte);
                            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
                            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);

                        }
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadSerialCMD:
                    case (int)Special_CMD_Type.ReadSerialCMD:
                        string Ser_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (Ser_cmd.Contains("49"))
                        {
                            byte[] tempData = clsCommon.fromLoc(BufferRX, 6, 8);
                            byte[] tempData1  = new byte[8];
                            tempData1[0] = tempData[7];
                            tempData1[1] = tempData[6];
                            tempData1[2] = tempData[5];
                            tempData1[3] = tempData[4];
                            tempData1[4] = tempData[3];
                            tempData1[5] = tempData[2];
                            tempData1[6] = tempData[1];
                            tempData1[7] = tempData[0];
                            Config_Model.Real_data_display = System.BitConverter.ToString(tempData1);
                            Config_Model.Real_data_display = Config_Model.Real_data_display.Replace("-", "");
                            Config_Model.Real_data_display = "0x" + Config_Model.Real_data_display;
                            if (Config_Model.isMainEnanle)
                            {
                                DB9.GlobleClass.uc_MainWindow.Update(Config_Model.Real_data_display);
                                DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Read Serial No " + Config_Model.Real_data_display); 
                            }
                            else
                            {
                                DB9.GlobleClass.wn_Monitor.Update(DB9.GlobleClass.wn_Monitor.txbrdserial, Config_Model.Real_data_display);
                            }
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        }
                        else
                        {
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        }
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadVoltageCMD:
                    case (int)Special_CMD_Type.ReadVoltageCMD:
                        string Vol_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (Vol_cmd.Contains("49"))
                        {
                            byte[] tempData = clsCommon.fromLoc(BufferRX, 6, 2);
                            Config_Model.Real_data_display = clsCommon.fromLoc(tempData, 0, 2, false, 0.01, "{0:F1}") + "   Volt";
                            DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Read Voltage " + Config_Model.Real_data_display);

                            if (Config_Model.isMainEnanle)
                            {
                                DB9.GlobleClass.uc_MainWindow.Update_targetvolt(Config_Model.Real_data_display);
                            }
                            else
                                DB9.GlobleClass.wn_Monitor.Update(DB9.GlobleClass.wn_Monitor.txbrdtarvolt, Config_Model.Real_data_display);
                        }
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadChipCounterCMD:
                    case (int)Special_CMD_Type.ReadChipCounterCMD:
                        string Count_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (Count_cmd.Contains("49"))
                        {
                            byte[] tempData = clsCommon.fromLoc(BufferRX, 6, 4);
                            Config_Model.Real_data_display = clsCommon.fromLoc(tempData, 0, 2, false, 1, "{0:00}");
                            if (Config_Model.isMainEnanle)
                            {
                                DB9.GlobleClass.uc_MainWindow.Update_chipcount(Config_Model.Real_data_display);
                                DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Read Chip Count " + Config_Model.Real_data_display);
                             
                            }
                            else
                            {
                                DB9.GlobleClass.wn_Monitor.Update(DB9.GlobleClass.wn_Monitor.txbrdcpcount, Config_Model.Real_data_display);
                            }
                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        }
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    #endregion
                    #region case Special_CMD_Type.ReadIO_FlasherCMD:
                    // Unlike the STM32 handler, the version text is not checked for XXX. Whenever
                    // the reply contains 0x49, the header is updated and the serial number read.
                    case (int)Special_CMD_Type.ReadIO_FlasherCMD:
                        string IO_Flasher_cmd = System.BitConverter.ToString(BufferRX);
                        Special_cmd = false;
                        if (IO_Flasher_cmd.Contains("49"))
                        {
                            byte[] tempData_data = clsCommon.fromLoc(BufferRX, 6, 39);
                            Config_Model.Real_Device_Type = clsCommon.fromLoc_byte_to_char(tempData_data, 0, 27, false, 1, "{0:00}");
                            Config_Model.Real_Version_No = clsCommon.fromLoc_byte_to_char(tempData_data, 27, 5, false, 1, "{0:00}");

                            DB9.GlobleClass.uc_MainWindow.Update_MinWindow_Header(Config_Model.Real_Device_Type + "[" + Config_Model.Real_Version_No + "]");
                            DB9.GlobleClass.uc_MainWindow.Read_Serial_No();
                        }
                        else { }
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    #endregion
                    #region case Special_CMD_Type.Read_config_cmdSTM32:case Special_CMD_Type.Read_config_cmdSTM8: 
                    // The length in bytes 4 and 5 is read before the 0x49 test and is used only
                    // once that test passes.
                    case (int)Special_CMD_Type.ReadConfigCmd:
                        string Read_cmd8 = System.BitConverter.ToString(BufferRX);
                        Read_cmd8 = Read_cmd8.Replace("-", "");
                        byte[] byteData8 = ConfigurationCMD.StringToByteArray(Read_cmd8);
                        string lenbyte8 = clsCommon.fromLoc(byteData8, 4, 2, false, 1, "{0:F0}");


                        // A reply with no 0x49 byte anywhere in BufferRX is taken as no stored
                        // configuration.
                        if (Read_cmd8.Contains("49"))
                        {
                            // The block is taken only once all of it has arrived, as the STM32
                            // read waits on RxCount.
                            if (RxCount < Convert.ToInt16(lenbyte8) + 8)
                                break;
                            Special_cmd = false;
                            byte[] tempBufRX = clsCommon.fromLoc(BufferRX, 0, Convert.ToInt16(lenbyte8) + 8);
                            DB9.GlobleClass.uc_MainWindow.Update_Configdata(tempBufRX);
                            DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Read Config Data.");
                        }
                        else
                        {
                            // The errors are then cleared and the reply to that command is handled
                            // by ClearErrorCmd, with Special_cmd still set.
                            DB9.GlobleClass.uc_MainWindow.ShowMessage("No offline configration saved in IO-Flasher !","");
                            DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("No offline configration saved in IO-Flasher !");
                            Clear_IO_Flasher_Error_Cmd();
                            State.Special_cmd_State = ((int)Special_CMD_Type.ClearErrorCmd);
                        }
                        DB9.GlobleClass.uc_MainWindow.Update_MinWindow();
                        break;
                    #endregion
                    #region serial number query
                    case 10:
                        string Read_cmd = System.BitConverter.ToString(BufferRX);
                        if (Read_cmd.Contains("49"))
                        {
                            Special_cmd = false;
                            byte[] tempBufRX = clsCommon.fromLoc(BufferRX, 6, 8);
                            Config_Model.Real_data_display = clsCommon.fromLoc(tempBufRX, 0, 4, true, 1, "{0:F0}");
                            int i;
                            i = Convert.ToInt32(Config_Model.Real_data_display);

                        }
                        else { }
                        break;
                    #endregion
                }
            }
            #endregion
        }


             /// <summary>
             /// Sends 49 4F 01 00, checksum, FF, the same frame as
             /// Send_CMD_Type1_fun(CMD_ID.CLR_ALL_ERROR_CMD). The callers set Special_cmd_State to
             /// ClearErrorCmd afterwards so the reply is read there.
             /// </summary>
             public void Clear_IO_Flasher_Error_Cmd()
        {
            FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
            FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
            FlashBuffer.header[2] = CMDTYPE.CMD_NO_ADDR_NO_DATA;
            FlashBuffer.header[3] = CMD_ID.CLR_ALL_ERROR_CMD;
            FlashBuffer.TX_Serial_Data.Clear();
            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
            byte csbyte1 = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
            FlashBuffer.TX_Serial_Data.Add(csbyte1);
            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
        }
        /// <summary>
        /// Builds a command with no address and no data: header, CMD_NO_ADDR_NO_DATA, c_id, a
        /// checksum over those four bytes, and the footer. For example, c_id 0x33 gives 49 4F 01 33
        /// cs FF. It overwrites the shared header and TX_Serial_Data, so no other frame may be
        /// staged in them at the same time.
        /// </summary>
        public void Send_CMD_Type1_fun(byte c_id)
        {
            FlashBuffer.header[0] = HAEDER_FOOTER.HEADER0;
            FlashBuffer.header[1] = HAEDER_FOOTER.HEADER1;
            FlashBuffer.header[2] = CMDTYPE.CMD_NO_ADDR_NO_DATA;
            FlashBuffer.header[3] = c_id;
            FlashBuffer.TX_Serial_Data.Clear();
            FlashBuffer.TX_Serial_Data.AddRange(FlashBuffer.header);
            byte csbyte = ConfigurationCMD.CS_Add_m(FlashBuffer.TX_Serial_Data.ToArray(), FlashBuffer.TX_Serial_Data.ToArray().Length);
            FlashBuffer.TX_Serial_Data.Add(csbyte);
            FlashBuffer.TX_Serial_Data.Add(HAEDER_FOOTER.FOOTER);
            send( FlashBuffer.TX_Serial_Data.ToArray(), 0, FlashBuffer.TX_Serial_Data.ToArray().Length);
        }
        #region Define Transmit method
        /// <summary>
        /// Transmit Byte
        /// </summary>
        /// <param name="txByte">txByte is the parameter to transmite</param>
        /// <returns>returns nothing</returns>
        public void send(byte[] txByte, int offset, int totaltxbyte)
        {
            // When the port is closed, nothing is sent and no message is shown.
            if (this.IsOpen)
            {

                #region Try Catch Flusing Buffer
                try
                {
                    // Bytes still waiting from earlier replies are dropped and RxCount is set to 0
                    // before the write, so the reply to this frame is stored from BufferRX[0].
                    this.DiscardInBuffer();
                    this.DiscardOutBuffer();
                    RxCount = 0;
                    this.Write(txByte, offset, totaltxbyte);
                    rxtx_Check = 0;
                    rxtx_Check_byte[rxtx_Check_count] = rxtx_Check;
                    rxtx_Check_count = (rxtx_Check_count + 1) % rxtx_Check_byte.Length;
                }
                catch (Exception)
                {
                    // Any exception from the discard or write shows a hardware message and closes
                    // the port.
                    DB9.GlobleClass.uc_MainWindow.ShowMessage("Not able to communicate with programmer . Remove the programer from USB port and re-insert", "Hardware Error");
                    DB9.GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Not able to communicate with programmer . Remove the programer from USB port and re-insert !");
                    DB9.GlobleClass.uc_MainWindow.Update_MinWindow();

                    this.ClosePort();
                }
                catch
                {
                    this.ClosePort();
                }
                #endregion
            }
        }
        #endregion
        /// <summary>
        /// Only family names containing STM32G0 change the buffer: byte 6 of Option_byte_Buffer is
        /// set to 0x55 in place, and other families leave it as is.
        /// </summary>
        private void modify_protection()
        {
            if (Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32G0"))
            {
                // Start option byte protection fix
                Config_Model.Option_byte_Buffer[6] = 0x55;
            }
        }

        /// <summary>
        /// Stores _pb in the static pb field; nothing else is changed.
        /// </summary>
        public static void SetText(ProgressBar _pb)
        {
            pb = _pb;
        }
        #region Serial Port Method
        /// <summary>
        /// This method will try and open the serial port with the provided settings.  It will
        /// also set the IsOpen property accordingly.
        /// Opens the SerialPort
        /// if Otherwise throws the respective exception
        /// </summary>
        public bool OpenPort()
        {
            bool error = false;

            // Only UnauthorizedAccessException, IOException and ArgumentException are caught; any
            // other exception from Open reaches the caller.
            try
            {
                // When the port is already open, Open is skipped, RTS and DTR are still raised,
                // and true is returned.
                if (!IsOpen) Open(); // Only open if not already open
            }
            catch (UnauthorizedAccessException) { error = true; }
            catch (IOException) { error = true; }
            catch (ArgumentException) { error = true; }

            if (error)
            {

                System.Windows.MessageBox.Show("Could not open the COM port.  Most likely it is already in " +
                    "use, has been removed, or is unavailable.", "COM Port Unavalible");
                IOFlasher_Timer.Prog_Btn_Pressed = false;

                return false;
            }
            else
            {
                // RTS and DTR are raised on every successful call.
                RtsEnable = true;
                DtrEnable = true;
                return true;
            }
        }
        /// <summary>
        /// Display message box
        /// * if error occurs
        /// ClosePort Function
        /// </summary>
        public bool ClosePort()
        {
            // Returns true when the port closes or was already closed, and false only when Close
            // throws. The exception is passed to clsCommon.ExecptionLog.
            try
            {
                if (this != null)
                {
                    if ( IsOpen)
                    {
                        Close();
                        // Prog_Btn_Pressed is cleared only when an open port was actually closed.
                        IOFlasher_Timer.Prog_Btn_Pressed = false;
                    }
                }
            }
            catch (Exception ex)
            {
                clsCommon.ExecptionLog(ex);
                return false;
            }
            return true;
        }
        #endregion
    }
}
