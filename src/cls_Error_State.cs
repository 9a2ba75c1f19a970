/*
 * Turns an error reply received as a byte array into a message for the user.
 * Check_Error_Codes_info reads the error code from byte 6 and a step number from bytes 6 to 8,
 * logs that step number to the main window, and returns a message prefixed with the same number in
 * hex. Many codes share one of a few texts: a no-response message asking for a power reset, or
 * Internal Command Error. Protection, power, configuration, password and option byte codes get
 * their own texts, and codes without a case give Unknown Error.
 */
using System.Data.SQLite;
using Newtonsoft.Json;
using System;
using System.Net.NetworkInformation;
using static IOFlasher.DB9;

namespace IOFlasher
{
    public class cls_Error_State
    {
        #region Member Variable
        public Error_Codes recived_eeror_code;
        #endregion
        /// <summary>
        /// arr must hold at least nine bytes, because bytes 6, 7 and 8 are copied; a shorter reply
        /// throws before anything is logged.
        /// </summary>
        public static string Check_Error_Codes_info(byte[] arr)
        {
            string _retVal = string.Empty;
            // The cast accepts any byte value, so a byte with no named member reaches the default
            // case instead of failing.
            Error_Codes reciev_Error_code = (Error_Codes)arr[6];
            // The step number is read low byte first from the same three bytes, so bytes 21 43 65
            // give 0x654321, and byte 6 serves as both the error code and the lowest step byte.
            byte[] stepno_data = clsCommon.fromLoc(arr, 6, 3);           
            string _stepno = clsCommon.fromLoc(stepno_data, 0, 3, false, 1, "{0:F0}");
            // The decimal text is turned back into hex and padded with zeros on the right, so a
            // value of 0x1A shows as 1A0000; an all-ones field reads as 0 and shows as 000000.
            _stepno = Convert.ToInt32(_stepno.ToString()).ToString("X").PadRight(6, '0');
            DateTime TimeOfErr;
            TimeOfErr = DateTime.Now;
            GlobleClass.uc_MainWindow.Update_RichBoxColor(false);
            // Logging happens before the code is examined, so every reply that reaches this point,
            // known code or not, leaves a log line with its step number.
            GlobleClass.uc_MainWindow.Update_logfile_n_logwin("Error ["+ "0x" + _stepno+"]");
            GlobleClass.uc_MainWindow.Update_RichBoxColor(true);
            // Each case only sets _retVal, and every text begins with the step number in brackets,
            // so the user can quote the step even where texts repeat.
            switch (reciev_Error_code)
            {
                // Capture, acknowledge and parity failures all map to the same no-response text
                // asking for a power reset.
                case Error_Codes.CAPTURE_COMMAND_MISMATCH:
                    _retVal = "[0x"+_stepno+"]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.CAPTURE_ADDRESS_MISMATCH:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_NACK_RECEIVED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again"; 
                    break;
                case Error_Codes.SWIM_PARITY_ERROR_RECEIVED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_CAPTURE_FAIL:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.NACK_OR_PARITY_ERROR:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                // Link entry and reset failures have their own wording that names the failed
                // stage, still ending with the power reset request.
                case Error_Codes.SWIM_ENTRY_FAILED:
                    _retVal = "[0x" + _stepno + "]SWIM Connection failed . Chip not responding. Please power reset the Chip and Try again"; 
                    break;
                case Error_Codes.SWIM_RESET_FAILED:
                    _retVal = "[0x" + _stepno + "]SWIM reset failed . Chip not responding. Please power reset the Chip and Try again";
                    break;
                // Address writes, CPU stall checks, register reads, sync frame and device id
                // failures share the generic no-response text.
                case Error_Codes.SWIM_WRIT_ADR_WR_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_CPU_NOT_STALLED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_RD_DM_CSR2_RD_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_CLK_SWIMCCR_RD_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_SYNC_FRAM_NOT_RECEIVED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_SYNC_FRAM_NOT_RECEIVED2:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_WRIT_ADR1_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_WRIT_ADR2_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_WRIT_CKDIVR_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_RD_DEVICE_ID_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_RD_IAPSR_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                // The two protection codes tell the user which protection to clear, read-out
                // protection here and the user boot code area next, instead of asking for a reset.
                case Error_Codes.SWIM_DEVICE_ROP_ENABLED:
                    _retVal = "[0x" + _stepno + "]Read Out protection(ROP) is Enabled. Please clear the ROP and Try again.";
                    break;
                case Error_Codes.SWIM_DEVICE_UBC_ENABLED:
                    _retVal = "[0x" + _stepno + "]Memory is protected for User Boot Code(UBC). Please clear the UBC and Try again";
                    break;
                // Failures while checking or reading the protection settings are treated as a
                // non-responding chip, not as protection being active.
                case Error_Codes.SWIM_ROP_CHECK_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_RD_OPT0_ROP_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_RD_OPT1_UBC_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_RD_NOPT1_UBC_FAILED:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again";
                    break;
                case Error_Codes.SWIM_EXIT_ERROR_AFTR_ROP_CLEAR:
                    _retVal = "[0x" + _stepno + "]Chip is Not responding . Please power reset the Chip and Try again"; 
                    break;
                // A supply outside the recommended range gets its own text, while no power and
                // over-current share one text about powering the board or enabling the supply
                // setting.
                case Error_Codes.TVDD_OUT_OF_RANGE:
                    _retVal = "[0x" + _stepno + "]Power of Chip out of recommended range.";
                    break;
                case Error_Codes.TARGET_NOT_POWERED:
                    _retVal = "[0x" + _stepno + "]Target chip is not Powered. Please power up the board or enable Power Supply Settings in configuration menu."; 
                    break;
                case Error_Codes.TARGET_OVER_CURRENT:
                    _retVal = "[0x" + _stepno + "]Target chip is not Powered. Please power up the board or enable Power Supply Settings in configuration menu."; 
                    break;
                // Erase, storage write and missing code data codes show only Internal Command
                // Error, so the step number in the prefix is what tells them apart.
                case Error_Codes.PROG_FLASH_ERASE_FAIL:
                    _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.CONF_WRITE2FLASH_FAILED:
                    _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                // Missing configuration data is the one storage condition with its own message.
                case Error_Codes.NO_CONF_DATA_FOUND_IN_FLASH:
                    _retVal = "[0x" + _stepno + "]No configuration data found in IO-Flasher";
                    break;
                case Error_Codes.CODE_DATA_WRITE2FLASH_FAILED:
                    _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.OPT_BYTE_WRITE2FLASH_FAILED:
                    _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.NO_CODE_DATA_FOUND_IN_FLASH:
                    _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                // Memory selection, address range and counter limit codes also fall under Internal
                // Command Error.
                case Error_Codes.FLASH_MEMORY_NOT_SELECTED_4_PROGRAMMING:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.EEPROM_MEMORY_NOT_SELECTED_4_PROGRAMMING:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.OPT_MEMORY_NOT_SELECTED_4_PROGRAMMING:
                     _retVal = "[0x" + _stepno + "]Internal Command Error"; 
                    break;
                case Error_Codes.MEMORY_ADDRESS_OUT_OF_RANGE:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.COUNTER_REACHED_LIMIT:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                // A password mismatch is reported in plain words, unlike the command errors around
                // it.
                case Error_Codes.PASSWORD_MISMATCH:
                    _retVal = "[0x" + _stepno + "]Password mismatch !"; 
                    break;
                // Block programming steps, unlock keys, lock checks, CPU stall and data writes all
                // give Internal Command Error.
                case Error_Codes.READ_FLASH_IAPSR_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_STD_PROG_TIME_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_UNLOCK_FLASH_KEY1_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_UNLOCK_FLASH_KEY2_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_UNLOCK_EEPROM_KEY1_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_UNLOCK_EEPROM_KEY2_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_FLASH_EEPROM_LOCKED_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_CHEK_IAPSR_DUL_PUL_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_WRITE_FLASH_CR2_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_STALL_CPU_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.WRITE_BLOCK_DATA_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break; 
                case Error_Codes.BLOCK_IAPSR_HVOFF_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BLOCK_IAPSR_CLEAR_CMD_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                // Both data verification codes are reported as internal errors, with no separate
                // wording for a failed comparison.
                case Error_Codes.DATA_VERIFICATION_FAILED:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.DATA_VERIFICATION_CMD_FAILED:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                // Byte programming steps and the exit sequence, including the final reset, use the
                // same internal error text.
                case Error_Codes.BYTE_UNLOCK_FLASH_KEY1_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_UNLOCK_FLASH_KEY2_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_UNLOCK_EEPROM_KEY1_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_UNLOCK_EEPROM_KEY2_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_FLASH_EEPROM_LOCKED_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_CHEK_IAPSR_DUL_PUL_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_WRITE_FLASH_CR2_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_WRITE_DATA_BYTE_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.BYTE_CHEK_IAPSR_EOP_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.EXIT_RD_IAPSR_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.EXIT_CSR_ADR_ERROR:
                     _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                case Error_Codes.EXIT_SRST_FAILED:
                    _retVal = "[0x" + _stepno + "]Internal Command Error";
                    break;
                // Option byte erase failure has a dedicated text without a reset request.
                case Error_Codes.OPT_BYTE_ERASE_ERROR:
                    _retVal = "[0x" + _stepno + "]Option Byte erase error."; 
                    break;
                // Any code without a case, including byte values with no enum member, gives
                // Unknown Error with the same prefix.
                default:
                    _retVal = "[0x" + _stepno + "] Unknown Error";
                    break;
            }
            return _retVal;
        }
    }
}
