namespace IOFlasher.Common
{
    /// <summary>
    /// A stored configuration block that is only being listed or erased (datagridview,
    /// password4read). ConfigurationCMD.Tamp_Data_Update_from_project_STM32_Byte fills it instead
    /// of Config_Model, so the open project stays as it is.
    /// </summary>
    public static class Tmp_Config_Model
    {
        public static string SAVEBLOCKNUMBER { get; set; }

        public static string Proj_PASSWORD_STATUS { get; set; }

        public static string Proj_PASSWORD { get; set; }

        public static string Proj_Company { get; set; }

        public static string Proj_NAME { get; set; }

        public static string Proj_VERSION { get; set; }

        public static string Proj_Create_Date { get; set; }

        public static string G_DEVICE_PART_NO { get; set; }
    }
}
