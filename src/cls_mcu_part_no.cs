namespace IOFlasher
{
    /// <summary>
    /// STM8 part numbers that pick an option-byte layout. A single name is compared with ==; a
    /// name that heads a list of parts sharing one layout is tested with Contains.
    /// </summary>
    public static class cls_mcu_part_no
    {
        public static string STM8S003F3 = "STM8S003F3";
        public static string STM8S103F2 = "STM8S103F2";
        public static string STM8S103F3 = "STM8S103F3";
        public static string STM8S003K3 = "STM8S003K3";
        public static string STM8S903F3 = "STM8S903F3";
        public static string STM8S903K3 = "STM8S903K3";
        public static string STM8S001J3 = "STM8S001J3";
        public static string STM8S005C6 = "STM8S005C6";
        public static string STM8S005K6 = "STM8S005K6";
        public static string STM8D007C8 = "STM8D007C8";
        public static string STM8S207SB = "STM8S207SB";
        public static string STM8S207S8 = "STM8S207S8";
        public static string STM8S103K3 = "STM8S103K3";
        public static string STM8S105C4 = "STM8S105C4";
        public static string STM8S105C6 = "STM8S105C6";
        public static string STM8S105K4 = "STM8S105K4";
        public static string STM8S105K6 = "STM8S105K6";
        public static string STM8S105S4 = "STM8S105S4";
        public static string STM8S105S6 = "STM8S105S6";
        public static string STM8AF6226 = "STM8AF6226";
        public static string STM8AF6223 = "STM8AF6223";
        public static string STM8AF6213 = "STM8AF6213";
        public static string STM8AF6223A = "STM8AF6223A";
        public static string STM8AF6213A = "STM8AF6213A";

        /// <summary>
        /// High-density STM8S207/208 parts.
        /// </summary>
        public static string[] STM8S207C6 = { "STM8S207C6", "STM8S207C8", "STM8S207CB", "STM8S207K6", "STM8S207K8", "STM8S207M8", "STM8S207MB", "STM8S207R6", "STM8S207R8", "STM8S207RB", "STM8S207S6", "STM8S208C6", "STM8S208C8", "STM8S208CB", "STM8S208MB", "STM8S208R6", "STM8S208R8", "STM8S208RB", "STM8S208S6", "STM8S208S8", "STM8S208SB" };

        /// <summary>
        /// Low-density STM8L05x/15x parts.
        /// </summary>
        public static string[] STM8L051F3 = { "STM8L051F3", "STM8L151C2", "STM8L151C3", "STM8L151F2", "STM8L151F3", "STM8L151G2", "STM8L151G3", "STM8L151K2", "STM8L151K3" };

        /// <summary>
        /// STM8L101 parts, which have no separate data EEPROM.
        /// </summary>
        public static string[] STM8L101F1 = { "STM8L101F1", "STM8L101F2", "STM8L101F3", "STM8L101G2", "STM8L101G3", "STM8L101K3" };

        /// <summary>
        /// High-density STM8AF52xx parts.
        /// </summary>
        public static string[] STM8AF5268 = { "STM8AF5268", "STM8AF5269", "STM8AF526A", "STM8AF5286", "STM8AF5288", "STM8AF5289", "STM8AF528A", "STM8AF52A8", "STM8AF52A9", "STM8AF52AA" };

        /// <summary>
        /// Medium-density STM8AF62xx parts.
        /// </summary>
        public static string[] STM8AF6266 = { "STM8AF6266", "STM8AF6268", "STM8AF6269", "STM8AF6246", "STM8AF6248", "STM8AF6249" };
    }
}
