using System;
using System.Linq;

namespace IOFlasher
{
    /// <summary>
    /// States of the programming sequence; values start at 0 and follow declaration order, so
    /// reordering members changes every value after the moved one.
    /// </summary>
    public enum CURRENTSTATE
    {
        SEND_CONFIG_DATA = 0,
        SEND_FLASH_DATA,
        SEND_EEPROM_DATA,
        SEND_OPTION_BYTE_DATA,
        SEND_EXIT,
        RESTART_NEW_PROG,
        /// <summary>
        /// DEFUALT takes 6, and SEND_PROTECT_CMD after it takes 7, matching
        /// PREVIOUSSTATE.SEND_PROTECT_CMD.
        /// </summary>
        DEFUALT,
		SEND_PROTECT_CMD,
    };

    // It is the  Error state while programming using the IO flashter
    // This Error_Codes are used to pass the error code to GUI from IO.
    public enum Error_Codes
    {
        /// <summary>
        /// Codes from 0x81 upward are implicit, each one more than the previous member, so the hex
        /// in the trailing comments holds only while no member is inserted, removed or reordered.
        /// </summary>
        NO_ERROR = 0x00,                              // NO error state
        /// <summary>
        /// Starting at 0x81 keeps every error code above 0x80 and apart from NO_ERROR.
        /// </summary>
        CAPTURE_COMMAND_MISMATCH = 0x81,              // Capture command mismatch
        CAPTURE_ADDRESS_MISMATCH,                     // Capture address mismatch
        SWIM_NACK_RECEIVED,                           // SWIM enty  nack received
        SWIM_PARITY_ERROR_RECEIVED,                   // SWIM parity error received
        /// <summary>
        /// Counting from 0x81, this member is 0x85, as its comment says.
        /// </summary>
        SWIM_CAPTURE_FAIL,                            // SWIM_CAPTURE_FAIL - 0x85     
        NACK_OR_PARITY_ERROR,                         // NACK or parity error                   
        SWIM_ENTRY_FAILED,                            // SWIM_ENTRY_FAILED
        SWIM_RESET_FAILED,                            // SWIM_RESET_FAILED                 
        SWIM_WRIT_ADR_WR_FAILED,                      // SWIM_WRIT_ADR_WR_FAILED
        SWIM_CPU_NOT_STALLED,                         // not stalled, this is just to inform  
        SWIM_RD_DM_CSR2_RD_FAILED,                    // SWIM_RD_DM_CSR2_RD_FAILED      
        SWIM_CLK_SWIMCCR_RD_FAILED,                   // SWIM_CLK_SWIMCCR_RD_FAILED 
        SWIM_SYNC_FRAM_NOT_RECEIVED,                  // SWIM_SYNC_FRAM_NOT_RECEIVED 
        /// <summary>
        /// Fourteenth member after 0x81, so 0x81 + 13 = 0x8E.
        /// </summary>
        SWIM_SYNC_FRAM_NOT_RECEIVED2,                 // SWIM_SYNC_FRAM_NOT_RECEIVED2 - 0x8E
        SWIM_WRIT_ADR1_FAILED,                        // SWIM_WRIT_ADR1_FAILED
        SWIM_WRIT_ADR2_FAILED,                        // SWIM_WRIT_ADR2_FAILED 
        SWIM_WRIT_CKDIVR_FAILED,                      // SWIM_WRIT_CKDIVR_FAILED     
        SWIM_RD_DEVICE_ID_FAILED,                     // SWIM_RD_DEVICE_ID_FAILED
        SWIM_RD_IAPSR_FAILED,                         // SWIM_RD_IAPSR_FAILED

        /// <summary>
        /// The blank line does not break the sequence: this follows SWIM_RD_IAPSR_FAILED (0x93) and
        /// is 0x94.
        /// </summary>
        SWIM_DEVICE_ROP_ENABLED,                      //    0x94h
        SWIM_DEVICE_UBC_ENABLED,                      //    0x95h read option bytes
        SWIM_ROP_CHECK_FAILED,                        //    0x96h
        SWIM_RD_OPT0_ROP_FAILED,                      //    0x97h
        SWIM_RD_OPT1_UBC_FAILED,                      //    0x98h
        SWIM_RD_NOPT1_UBC_FAILED,                     //    0x99h
        SWIM_EXIT_ERROR_AFTR_ROP_CLEAR,               //    0x9Ah

        /// <summary>
        /// Continues directly from 0x9A, giving 0x9B.
        /// </summary>
        TVDD_OUT_OF_RANGE,                            //    0x9Bh
        TARGET_NOT_POWERED,                           //    0x9Ch
        TARGET_OVER_CURRENT,                          //    0x9Dh
        PROG_FLASH_ERASE_FAIL,                        //    0x9Eh
        CONF_WRITE2FLASH_FAILED,                      //    0x9Fh
        NO_CONF_DATA_FOUND_IN_FLASH,                  //    0xA0h
        CODE_DATA_WRITE2FLASH_FAILED,                 //    0xA1h
        OPT_BYTE_WRITE2FLASH_FAILED,                  //    0xA2h
        NO_CODE_DATA_FOUND_IN_FLASH,                  //    0xA3h
        FLASH_MEMORY_NOT_SELECTED_4_PROGRAMMING,      //    0xA4h
        EEPROM_MEMORY_NOT_SELECTED_4_PROGRAMMING,     //    0xA5h
        OPT_MEMORY_NOT_SELECTED_4_PROGRAMMING,        //    0xA6h
        MEMORY_ADDRESS_OUT_OF_RANGE,                  //    0xA7h
		COUNTER_REACHED_LIMIT,			              //    0xA8h
		PASSWORD_MISMATCH,						      //    0xA9H
        READ_FLASH_IAPSR_CMD_ERROR,                   //    0xAAh
        BLOCK_STD_PROG_TIME_CMD_ERROR,                //    0xABh
        BLOCK_UNLOCK_FLASH_KEY1_CMD_ERROR,            //    0xACh
        BLOCK_UNLOCK_FLASH_KEY2_CMD_ERROR,            //    0xADh
        BLOCK_UNLOCK_EEPROM_KEY1_CMD_ERROR,           //    0xAEh
        BLOCK_UNLOCK_EEPROM_KEY2_CMD_ERROR,           //    0xAFh
        BLOCK_FLASH_EEPROM_LOCKED_ERROR,              //    0xB0h
        BLOCK_CHEK_IAPSR_DUL_PUL_CMD_ERROR,           //    0xB1h
        BLOCK_WRITE_FLASH_CR2_CMD_ERROR,              //    0xB2h
        BLOCK_STALL_CPU_CMD_ERROR,                    //    0xB3h
        WRITE_BLOCK_DATA_CMD_ERROR,                   //    0xB4h
        BLOCK_IAPSR_HVOFF_ERROR,                      //    0xB5h
        BLOCK_IAPSR_CLEAR_CMD_ERROR,                  //    0xB6h
        DATA_VERIFICATION_FAILED,                     //    0xB7h
        DATA_VERIFICATION_CMD_FAILED,                 //    0xB8h
        BYTE_UNLOCK_FLASH_KEY1_ERROR,                 //    0xB9h
        BYTE_UNLOCK_FLASH_KEY2_ERROR,                 //    0xBAh
        BYTE_UNLOCK_EEPROM_KEY1_ERROR,                //    0xBBh
        BYTE_UNLOCK_EEPROM_KEY2_ERROR,                //    0xBCh
        BYTE_FLASH_EEPROM_LOCKED_ERROR,               //    0xBDh
        BYTE_CHEK_IAPSR_DUL_PUL_ERROR,                //    0xBEh
        BYTE_WRITE_FLASH_CR2_ERROR,                   //    0xBFh
        BYTE_WRITE_DATA_BYTE_ERROR,                   //    0xC0h
        BYTE_CHEK_IAPSR_EOP_ERROR,                    //    0xC1h
        EXIT_RD_IAPSR_ERROR,                          //    0xC2h
        EXIT_CSR_ADR_ERROR,                           //    0xC3h
        EXIT_SRST_FAILED,                             //    0xC4h
        /// <summary>
        /// Last member, 0xC5; a code appended after it gets 0xC6.
        /// </summary>
        OPT_BYTE_ERASE_ERROR,                         //    0xC5h
    }

    // enum indicating RollBack Type State while programming using the IO Flasher
    public enum PREVIOUSSTATE
    {
        /// <summary>
        /// Mirrors the matching CURRENTSTATE members so a state can be stored here and compared by
        /// number.
        /// </summary>
        SEND_CONFIG_DATA = 0,
        SEND_FLASH_DATA,
        SEND_EEPROM_DATA,
        SEND_OPTION_BYTE_DATA,
        SEND_EXIT,
        RESTART_NEW_PROG,
        /// <summary>
        /// Set to 7 explicitly because DEFUALT, which takes 6 in CURRENTSTATE, has no member here;
        /// without it this would be 6 and no longer equal CURRENTSTATE.SEND_PROTECT_CMD.
        /// </summary>
        SEND_PROTECT_CMD = 7,
    };

    // Special commands state
    // Special command enum which will be used to send to IO Flasher
    public enum SPECIAL_CMD_STATE
    {
        /// <summary>
        /// Values run from 0x00 in declaration order, so UPDATE_FIRMWARE_CMD is 0x0B; reordering
        /// changes the value of every later command.
        /// </summary>
        CLEAR_ALL_ERROR_STATE = 0x00,                 // It will send command to IO Flasher to clear all errors 
        READ_CONF_DATA_STATE,                         // It will read the memory of SWIM device which is 10 consecutive bytes
        READ_TARGET_VOLT,                             // It will read the target device connected to IO Flasher
        READ_CHIP_COUNT,                              // It will send command to IO Flasher to read chip counter
        READ_SERIAL_NUM,                              // It will send command to IO Flasher to read serial number
        OFFLINE_KEY_SIMULATION,                       // It will send command to IO Flasher to read offline simulation
        /// <summary>
        /// Implicit value 0x06, between OFFLINE_KEY_SIMULATION (0x05) and READ_IO_FLASHER_TYPE
        /// (0x07).
        /// </summary>
        SPE_CMD_ACK_NAK,
        READ_IO_FLASHER_TYPE,                         // It will send command to IO Flasher to read type of flasher
        ERASE_IOFLASHEF_CMD,
        READ_CONF_BLOCK_DATA,
        READ_SERIAL_NO_CMD,
        UPDATE_FIRMWARE_CMD

    };
}
