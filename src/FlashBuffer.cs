/*
 * Holds process-wide state for sending memory images in packets: buffer lengths, packet sizes,
 * start addresses, header and length byte arrays, a footer and checksum byte, block counters and
 * the outgoing byte list. Every member is static, so all callers share one copy, and nothing here
 * resets the counters or the list between runs.
 */
using System.Collections.Generic;

namespace IOFlasher
{
    public class FlashBuffer
    {
        public static int flshbuffer_length = 0;
        public static int EE_Rom_buffer_length = 0;
        public static int Opt_Byte_lenth = 0;
        public static int Data_Pkt_size = 8192;
        public static int Data_Pkt_size_stm8 = 1024;
        public static int Data_OPT_Pkt_size = 1;
        /// <summary>
        /// Evaluated once when the type initializes, after flshbuffer_length has been set to 0
        /// above, so it holds 0 and does not follow later changes to either the length or the
        /// packet size.
        /// </summary>
        public static int Packet = FlashBuffer.flshbuffer_length / FlashBuffer.Data_Pkt_size;
        public static int startAddress = 0;
        public static int EE_Rom_Mem_Address = 0;
        public static int Opt_Start_Address = 0;
        public static int Mem_Adr2Send;
        public static int NO_OF_BLOCK = 5;
        public static byte[] header = new byte[4];
        public static byte[] DataLength = new byte[2];
        public static byte Footer = 0xFF;
        public static byte checksum;
        public static int Block_No_Counter = 0;
        public static int Data_Byte_cntr; //Number of bytes count and verification in block
        public static int Selected_Index;

        public static List<byte> TX_Serial_Data = new List<byte>();
    }
}
