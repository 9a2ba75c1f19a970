using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace IOFlasher
{
    public static partial class ConfigurationCMD
    {
        /// <summary>
        /// Shows Config_Model in the main window after a project is opened or a configuration is
        /// saved or read: the device panel, the flash and EEPROM views, and the option-byte tab of
        /// the part's family, decoded from Option_byte_text_data. Each of the three is shown on
        /// its own, so one that fails (an option text too short for its decoder, no Option_Byte
        /// rows) leaves the others shown.
        /// </summary>
        public static void datafatch()
        {
            MainWindow win = (MainWindow)Application.Current.MainWindow;
            bool stm32 = Config_Model.G_DEVICE_FAMILY_NAME.Contains("STM32");
            string part = Config_Model.G_DEVICE_PART_NO ?? "";

            try
            {
                win.txtMCU.Text = Config_Model.G_MCU_NAME;
                win.txtpName.Text = Config_Model.G_DEVICE_PART_NO;
                if (Config_Model.PMOnline == "255")
                    win.txbPM.Text = "Online";
                else
                    win.txbPM.Text = "Offline";
                Show_Flag(win.imgPS, Config_Model.PSEnable);
                win.txbSFP.Text = Config_Model.PSSupplyP + " V";
                win.txDBP.Text = Config_Model.PSDelayBefore;
                win.txbDAP.Text = Config_Model.PDDealyAfter;
                Show_Flag(win.imgPFM, Config_Model.POFlashMem);
                Show_Flag(win.imgPEERM, Config_Model.POEEPROMMem);
                if (Config_Model.EEPROMSIZE == "0")
                    win.stpoeeprom.Visibility = Visibility.Collapsed;
                else
                    win.stpoeeprom.Visibility = Visibility.Visible;
                Show_Flag(win.imgPOB, Config_Model.POOptionByte);
                Show_Flag(win.imgPVAP, Config_Model.PPVAP);
                Show_Flag(win.imgPRBP, Config_Model.PRRBP);
                Show_Flag(win.imgRSAP, Config_Model.PRSAP);
                win.txbMA.Text = Config_Model.SnMemAddress;
                win.txbIB.Text = Config_Model.SnIncrement;
                win.txbSNB.Text = Config_Model.SnSerialBase;
                // Serial number and limit icons depend on the programmer, as when it connects.
                if (Config_Model.IsDisablesnm)
                {
                    Show_Flag(win.imgSNP, Config_Model.SnEnable);
                    Show_Flag(win.imgLP, Config_Model.LopEnable);
                    win.txbCLimit.Text = Config_Model.Loctxt;
                }

                // STM8 erases before programming or not; STM32 picks block, full or no erase
                // (PPCEBP 0, 1, 2, the order of wnConfig_STM32's list).
                if (stm32)
                {
                    win.spBDp.Visibility = Visibility.Collapsed;
                    win.st_BDAP.Visibility = Visibility.Visible;
                }
                else
                {
                    win.spBDp.Visibility = Visibility.Visible;
                    win.st_BDAP.Visibility = Visibility.Collapsed;
                }
                Show_Flag(win.imgPCEAP, Config_Model.PPCEBP);
                if (Config_Model.PPCEBP == "0")
                    win.txbPCEAP.Text = "Block Erase";
                else if (Config_Model.PPCEBP == "1")
                    win.txbPCEAP.Text = "Full Erase";
                else
                    win.txbPCEAP.Text = "No Erase";

                // What only STM32 configurations hold.
                if (stm32)
                {
                    win.grdBlockNo.Visibility = Visibility.Visible;
                    win.gbbtloder.Visibility = Visibility.Visible;
                    win.grdVerifyDevice.Visibility = Visibility.Visible;
                    win.grdComunication.Visibility = Visibility.Visible;
                    win.stotp.Visibility = Visibility.Visible;
                    win.stkUBP.Visibility = Visibility.Visible;
                    win.grdEncriptionnMfg.Visibility = Visibility.Visible;
                }
                else
                {
                    win.grdBlockNo.Visibility = Visibility.Collapsed;
                    win.gbbtloder.Visibility = Visibility.Collapsed;
                    win.grdVerifyDevice.Visibility = Visibility.Collapsed;
                    win.grdComunication.Visibility = Visibility.Collapsed;
                    win.stotp.Visibility = Visibility.Collapsed;
                    win.stkUBP.Visibility = Visibility.Collapsed;
                    win.grdEncriptionnMfg.Visibility = Visibility.Collapsed;
                }
                win.txbblockno.Text = Config_Model.SAVEBLOCKNUMBER;
                win.txtblversion.Text = Config_Model.BL_Version;
                Show_Flag(win.imgVD, Config_Model.Verify_Device_ID);
                if (Config_Model.Comm_Protocol == "0")
                    win.txbComTyp.Text = "SWD";
                else
                    win.txbComTyp.Text = "JTAG";
                Show_Flag(win.imgPOTB, Config_Model.Mem3_Burn_Mem);
                Show_Flag(win.imgUBP, Config_Model.Unprotect_B4_Prog);
                Show_Flag(win.imgMFG, Config_Model.Mfg_Data_Enable);
                win.txbMfgS.Text = Config_Model.Mfg_Data_Size;
                win.txbMfgA.Text = Config_Model.Mfg_Data_Addr;
                Show_Flag(win.imgEncrp, Config_Model.EncyptioKey_Enable);
                // Key size is kept as the index of 128, 192, 256 bits.
                if (Config_Model.EncyptioKey_Size == "1")
                    win.txbEnrkS.Text = "192";
                else if (Config_Model.EncyptioKey_Size == "2")
                    win.txbEnrkS.Text = "256";
                else
                    win.txbEnrkS.Text = "128";
                win.txbnoEK.Text = Config_Model.NoOf_EncyptioKey;
                win.txbEnrAdr.Text = Config_Model.EncyptioKey_Addr;
                // Speeds are hex kHz: 64, 1F4, 3E8.
                win.txbComSiz.Text = Convert.ToInt32(Config_Model.Comm_Protocol_Speed ?? "0", 16) + " KHz";
            }
            catch { }

            // STM32: the flash start address, then the size, as the user sets them: their handlers
            // check the size against the room left from that address. They reload the flash view,
            // so the configured size and image are put back before it is shown below.
            if (stm32)
            {
                string size = Config_Model.FLASHSIZE;
                byte[] image = Config_Model.Flash_Buffer;
                try
                {
                    win.txtFlashAdrs.Text = Config_Model.FLASHADDRESS;
                    win.txtflssize.Text = size;
                }
                catch { }
                Config_Model.FLASHSIZE = size;
                Config_Model.Flash_Buffer = image;
            }

            // The images are shown as they are while the part stays the one they were made for
            // (flag "1"); otherwise LoadFileNm shows a blank image of the part's size.
            try
            {
                if (Config_Model.hexeditor_bydefualt_flag_flash == "1")
                    win.LoadFileNm(Config_Model.Flash_Buffer, null, 1, win.wpfhexbox0);
                else
                    win.LoadFileNm(new byte[0], null, 1, win.wpfhexbox0);
                if (Config_Model.hexeditor_bydefualt_flag_eeprom == "1")
                    win.LoadFileNm(Config_Model.EEPROM_Buffer, null, 2, win.wppEEpromBox);
                else
                    win.LoadFileNm(new byte[0], null, 2, win.wppEEpromBox);
            }
            catch { }

            // Only the option-byte tab of the part's family is shown, with its text decoded.
            win.tbitmOByte.Visibility = Visibility.Collapsed;
            win.tbitmOByteStm8l.Visibility = Visibility.Collapsed;
            win.tbitmOByte_STM8AF.Visibility = Visibility.Collapsed;
            win.tbitmOByte_STM32F1.Visibility = Visibility.Collapsed;
            win.tbitmOByte_STM32F4.Visibility = Visibility.Collapsed;
            win.tbitmOByte_STM32G0.Visibility = Visibility.Collapsed;
            win.tbitmOByte_STM32L4.Visibility = Visibility.Collapsed;
            try
            {
                // The STM8 layouts come first: they set the Check_ flags the option-byte update
                // reads while the boxes are filled. The part's Part_id is its Opt_id in Option_Byte.
                if (part.Contains("STM8L"))
                {
                    win.tbitmOByteStm8l.Visibility = Visibility.Visible;
                    win.txtOpt8l.Text = Config_Model.Option_byte_text_data;
                    win.opt_layout_option(part);
                    win.Load_database_8l(Config_Model.G_DEVICE_PART_ID);
                }
                else if (part.Contains("STM8AF"))
                {
                    win.tbitmOByte_STM8AF.Visibility = Visibility.Visible;
                    win.txtOpt_STM8AF.Text = Config_Model.Option_byte_text_data;
                    win.opt_layout_option(part);
                    win.Load_database_8AF(Config_Model.G_DEVICE_PART_ID);
                }
                else if (part.Contains("STM8"))
                {
                    win.tbitmOByte.Visibility = Visibility.Visible;
                    win.txtOpt.Text = Config_Model.Option_byte_text_data;
                    win.opt_layout_option(part);
                    win.Load_database(Config_Model.G_DEVICE_PART_ID);
                }
                else if (part.Contains("STM32F1"))
                {
                    win.tbitmOByte_STM32F1.Visibility = Visibility.Visible;
                    win.txtOpt_STM32F1.Text = Config_Model.Option_byte_text_data;
                    BAL.Business.STM32F1.Load_database_STM32F1();
                }
                else if (part.Contains("STM32F4"))
                {
                    win.tbitmOByte_STM32F4.Visibility = Visibility.Visible;
                    win.txtOpt_STM32F4.Text = Config_Model.Option_byte_text_data;
                    SOLVONOR.STN32F4.Load_database_STM23F4();
                }
                else if (part.Contains("STM32G0"))
                {
                    win.tbitmOByte_STM32G0.Visibility = Visibility.Visible;
                    win.txtOpt_STM32G0.Text = Config_Model.Option_byte_text_data;
                    SOLVONOR.STM32G0.Load_database_STM32G0();
                }
                else if (part.Contains("STM32L4"))
                {
                    win.tbitmOByte_STM32L4.Visibility = Visibility.Visible;
                    win.txtOpt_STM32L4.Text = Config_Model.Option_byte_text_data;
                    SOLVONOR.STM32L4.Load_database_STM32L4();
                }
            }
            catch { }
        }

        // "255" on, anything else off: the icons MainWindow shows for a flag.
        private static void Show_Flag(Image img, string flag)
        {
            if (flag == "255")
                img.Source = new BitmapImage(new Uri(@"image\camera_test.ico", UriKind.Relative));
            else
                img.Source = new BitmapImage(new Uri(@"image\cut.ico", UriKind.Relative));
        }
    }
}
