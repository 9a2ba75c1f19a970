/*
 * Holds one device's description as static string properties, so the whole process shares a single
 * set and each assignment replaces the previous value for every reader. Nothing here parses,
 * checks or links the values, so callers convert the text themselves. Page0 to Page23 give 24
 * fixed page slots, the same count as the sectors numbered 0 to 23 in clsSTM32F4.
 */
using System;

namespace IOFlasher
{
    /// <summary>
    /// Every member is static, so an instance made with new carries no state of its own and reads
    /// the same shared values as any other code.
    /// </summary>
    public class clsSTM32
    {
        /// <summary>
        /// Each property is null until assigned, so code that reads a value before it is filled
        /// gets null and must handle it before parsing.
        /// </summary>
        public static String Name { get; set; }
        public static String Family { get; set; }
        public static String Series { get; set; }
        public static String Device_Type { get; set; }

        public static String Min_Prog_Volt { get; set; }
        public static String SVDD_Min { get; set; }
        public static String SVDD_Max { get; set; }
        /// <summary>
        /// All addresses and sizes are kept as text; if one is passed to clsSTM32F4.Cal_Page_no it
        /// must be plain decimal digits, because that method parses with Convert.ToUInt32(string).
        /// </summary>
        public static String IOF_Used_Address { get; set; }

        public static String IOF_Used_Size { get; set; }
        public static String SRAM1_Address { get; set; }
        public static String SRAM1_Size { get; set; }
        public static String SRAM2_Address { get; set; }
        public static String SRAM_Size { get; set; }
        public static String SRAM3_Address { get; set; }
        public static String SRAM3_Size { get; set; }
        public static String CCM_RAM_StartAddress { get; set; }
        public static String CCM_RAM_Size { get; set; }
        public static String Flash_Mem_SAddress { get; set; }
        public static String Flash_Size { get; set; }
        public static String Support_Dual_Bank { get; set; }
        public static String Flash_Mass_Erase_Time { get; set; }
        public static String Vpp_Volt { get; set; }
        public static String Double_WP_Supp { get; set; }
        /// <summary>
        /// Num_of_Page is a separate string with no link to how many PageN slots hold values. Code
        /// that walks the pages has to read the count and the slots separately and keep the two
        /// consistent.
        /// </summary>
        public static String Num_of_Page { get; set; }
        public static String Equal_Flash_Page_Size { get; set; }

        /// <summary>
        /// The slots are fixed by declaration, so a page beyond Page23 has no property to hold it,
        /// and the slots cannot be indexed in a loop without naming each property.
        /// </summary>
        public static String Page0 { get; set; }
        public static String Page1 { get; set; }
        public static String Page2 { get; set; }
        public static String Page3 { get; set; }
        public static String Page4 { get; set; }
        public static String Page5 { get; set; }
        public static String Page6 { get; set; }
        public static String Page7 { get; set; }
        public static String Page8 { get; set; }
        public static String Page9 { get; set; }

        public static String Page10 { get; set; }
        public static String Page11 { get; set; }
        public static String Page12 { get; set; }
        public static String Page13 { get; set; }
        public static String Page14 { get; set; }
        public static String Page15 { get; set; }

        public static String Page16 { get; set; }
        public static String Page17 { get; set; }
        public static String Page18 { get; set; }
        public static String Page19 { get; set; }
        public static String Page20 { get; set; }
        public static String Page21 { get; set; }
        public static String Page22 { get; set; }
        public static String Page23 { get; set; }
        public static String EEPROM_SAddress { get; set; }
        public static String EEPROM_Size { get; set; }
        public static String Option_Byte_SAddress { get; set; }
        public static String Option_Byte_Size { get; set; }
        public static String OTP_Mem_SAddress { get; set; }
        public static String OTP_Mem_Size { get; set; }
        public static String Flash_OPT_Cr_Adr { get; set; }
        public static String IWDG_KR_Adr { get; set; }
        public static String IWDG_PR_Adr { get; set; }
        public static String IWDG_RLR_Adr { get; set; }
        public static String IWDG_SR_Adr { get; set; }
        public static String IWDG_KEY1 { get; set; }
        public static String IWDG_KEY2 { get; set; }
        public static String WWDG_CR_Adr { get; set; }
        public static String WWDG_CFR_Adr { get; set; }
        public static String WWDG_SR_Adr { get; set; }
        public static String Flash_Size_Reg_Adr { get; set; }
        public static String DBGMCU_IDCODE_Ad { get; set; }
        public static String DBGMCU_CR_Adr { get; set; }
        public static String DBGMCU_APB1_FZ_Adr { get; set; }
        public static String DBGMCU_APB2_FZ_Adr { get; set; }
    }


}
