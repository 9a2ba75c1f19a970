/*
 * Maps a flash address, given as decimal text, to the number of the sector that holds it, using a
 * table of 24 sector start addresses. Cal_Page_no parses the text and tests each half-open range
 * from one start up to, but not including, the next. It then returns the matching FLASH_SECTOR_
 * value. The end of the last sector is its start plus 0x20000. All fields are writable public
 * statics, so changing any one of them changes the result of every later call.
 */
using System;

namespace IOFlasher
{
    public class clsSTM32F4
    {
        /// <summary>
        /// The gaps give the sector sizes: 0–3 are 0x4000 (16 KiB) each, 4 is 0x10000 (64 KiB) and
        /// 5–11 are 0x20000 (128 KiB). Sector 12 starts 1 MiB above sector 0, and 12–23 repeat the
        /// same pattern. Cal_Page_no needs these starts in strictly ascending order, because each
        /// range ends where the next start begins.
        /// </summary>
        public static uint ADDR_STM32F4_SECTOR_0 = 0x8000000;
        public static uint ADDR_STM32F4_SECTOR_1 = 0x8004000;
        public static uint ADDR_STM32F4_SECTOR_2 = 0x8008000;
        public static uint ADDR_STM32F4_SECTOR_3 = 0x800C000;
        public static uint ADDR_STM32F4_SECTOR_4 = 0x8010000;
        public static uint ADDR_STM32F4_SECTOR_5 = 0x8020000;
        public static uint ADDR_STM32F4_SECTOR_6 = 0x8040000;
        public static uint ADDR_STM32F4_SECTOR_7 = 0x8060000;
        public static uint ADDR_STM32F4_SECTOR_8 = 0x8080000;
        public static uint ADDR_STM32F4_SECTOR_9 = 0x80A0000;
        public static uint ADDR_STM32F4_SECTOR_10 = 0x80C0000;
        public static uint ADDR_STM32F4_SECTOR_11 = 0x80E0000;
        public static uint ADDR_STM32F4_SECTOR_12 = 0x8100000;
        public static uint ADDR_STM32F4_SECTOR_13 = 0x8104000;
        public static uint ADDR_STM32F4_SECTOR_14 = 0x8108000;
        public static uint ADDR_STM32F4_SECTOR_15 = 0x810C000;
        public static uint ADDR_STM32F4_SECTOR_16 = 0x8110000;
        public static uint ADDR_STM32F4_SECTOR_17 = 0x8120000;
        public static uint ADDR_STM32F4_SECTOR_18 = 0x8140000;
        public static uint ADDR_STM32F4_SECTOR_19 = 0x8160000;
        public static uint ADDR_STM32F4_SECTOR_20 = 0x8180000;
        public static uint ADDR_STM32F4_SECTOR_21 = 0x81A0000;
        public static uint ADDR_STM32F4_SECTOR_22 = 0x81C0000;
        public static uint ADDR_STM32F4_SECTOR_23 = 0x81E0000;

        /// <summary>
        /// Each FLASH_SECTOR_n holds n, so the value Cal_Page_no returns is also the position of
        /// that sector's start in the table above.
        /// </summary>
        public static int FLASH_SECTOR_0 = 0;
        public static int FLASH_SECTOR_1 = 1;
        public static int FLASH_SECTOR_2 = 2;
        public static int FLASH_SECTOR_3 = 3;
        public static int FLASH_SECTOR_4 = 4;
        public static int FLASH_SECTOR_5 = 5;
        public static int FLASH_SECTOR_6 = 6;
        public static int FLASH_SECTOR_7 = 7;
        public static int FLASH_SECTOR_8 = 8;
        public static int FLASH_SECTOR_9 = 9;
        public static int FLASH_SECTOR_10 = 10;
        public static int FLASH_SECTOR_11 = 11;
        public static int FLASH_SECTOR_12 = 12;
        public static int FLASH_SECTOR_13 = 13;
        public static int FLASH_SECTOR_14 = 14;
        public static int FLASH_SECTOR_15 = 15;
        public static int FLASH_SECTOR_16 = 16;
        public static int FLASH_SECTOR_17 = 17;
        public static int FLASH_SECTOR_18 = 18;
        public static int FLASH_SECTOR_19 = 19;
        public static int FLASH_SECTOR_20 = 20;
        public static int FLASH_SECTOR_21 = 21;
        public static int FLASH_SECTOR_22 = 22;
        public static int FLASH_SECTOR_23 = 23;

        /// <summary>
        /// Converts the text to a number first, so a value written in hex such as "0x8004000"
        /// throws FormatException, and a negative or out-of-range value throws OverflowException.
        /// For example, "134234112" (0x8004000) is the first byte of sector 1 and returns 1, while
        /// "134234111" returns 0.
        /// </summary>
        public static int Cal_Page_no(String address)
        {
            // The starting 0 is never returned as a default, because every path either sets
            // Page_No or throws.
            int Page_No = 0;
            // Null text converts to 0, which is below sector 0, so it ends in the
            // ArgumentOutOfRangeException branch.
            uint add = Convert.ToUInt32(address);
            // The lower bound of each test is inclusive and the upper bound exclusive, so an
            // address equal to a sector's start belongs to that sector and not to the one before
            // it. Because the ranges never overlap, the order of the tests does not change the
            // result.
            if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_1 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_0)
            {
                Page_No = FLASH_SECTOR_0;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_2 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_1)
            {
                Page_No = FLASH_SECTOR_1;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_3 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_2)
            {
                Page_No = FLASH_SECTOR_2;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_4 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_3)
            {
                Page_No = FLASH_SECTOR_3;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_5 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_4)
            {
                Page_No = FLASH_SECTOR_4;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_6 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_5)
            {
                Page_No = FLASH_SECTOR_5;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_7 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_6)
            {
                Page_No = FLASH_SECTOR_6;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_8 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_7)
            {
                Page_No = FLASH_SECTOR_7;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_9 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_8)
            {
                Page_No = FLASH_SECTOR_8;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_10 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_9)
            {
                Page_No = FLASH_SECTOR_9;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_11 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_10)
            {
                Page_No = FLASH_SECTOR_10;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_12 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_11)
            {
                Page_No = FLASH_SECTOR_11;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_13 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_12)
            {
                // For example, 0x8100000 (135266304) returns 12, while 0x80FFFFF is still inside
                // sector 11, which runs from 0x80E0000 for 128 KiB.
                Page_No = FLASH_SECTOR_12;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_14 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_13)
            {
                Page_No = FLASH_SECTOR_13;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_15 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_14)
            {
                Page_No = FLASH_SECTOR_14;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_16 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_15)
            {
                Page_No = FLASH_SECTOR_15;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_17 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_16)
            {
                Page_No = FLASH_SECTOR_16;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_18 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_17)
            {
                Page_No = FLASH_SECTOR_17;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_19 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_18)
            {
                Page_No = FLASH_SECTOR_18;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_20 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_19)
            {
                Page_No = FLASH_SECTOR_19;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_21 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_20)
            {
                Page_No = FLASH_SECTOR_20;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_22 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_21)
            {
                Page_No = FLASH_SECTOR_21;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_23 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_22)
            {
                Page_No = FLASH_SECTOR_22;
            }
            else if (add < clsSTM32F4.ADDR_STM32F4_SECTOR_23 + 0x20000 && add >= clsSTM32F4.ADDR_STM32F4_SECTOR_23)
            {
                // Sector 23 is 128 KiB, so it ends at 0x8200000.
                Page_No = FLASH_SECTOR_23;
            }
            else
            {
                // Every address not matched above lands here. That covers both addresses below
                // 0x8000000, including the 0 from null, and addresses at or above 0x8200000;
                // none of them lies in any sector.
                throw new ArgumentOutOfRangeException("address");
            }

            // The result is always in the range 0 to 23, since every other input throws.
            return Page_No;
        }
    }
}
