namespace IOFlasher
{
    /// <summary>
    /// Programmer commands awaiting a reply, kept in State.Special_cmd_State and
    /// State.Special_prev_State. The values are the numeric cases of the STM8 reply handler and of
    /// SPECIAL_CMD_STATE, so both handlers decode a reply the same way.
    /// </summary>
    public enum Special_CMD_Type
    {
        ErrorCMd = 0,
        ReadConfigCmd = 1,
        ReadVoltageCMD = 2,
        ReadChipCounterCMD = 3,
        ReadSerialCMD = 4,
        ClearErrorCmd = 6,
        ReadIO_FlasherCMD = 7,
        ErraseIO_FlashCmd = 8,
        write_Configdataisble_cmd = 9,
    }
}
