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
                win.txbPM.Text = Config_Model.PMOnline == "255" ? "Online" : "Offline";
                Show_Flag(win.imgPS, Config_Model.PSEnable);
                win.txbSFP.Text = Config_Model.PSSupplyP + " V";
                win.txDBP.Text = Config_Model.PSDelayBefore;
                win.txbDAP.Text = Config_Model.PDDealyAfter;
                Show_Flag(win.imgPFM, Config_Model.POFlashMem);
                Show_Flag(win.imgPEERM, Config_Model.POEEPROMMem);
                win.stpoeeprom.Visibility = Config_Model.EEPROMSIZE == "0" ? Visibility.Collapsed : Visibility.Visible;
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
                win.spBDp.Visibility = stm32 ? Visibility.Collapsed : Visibility.Visible;
                win.st_BDAP.Visibility = stm32 ? Visibility.Visible : Visibility.Collapsed;
                Show_Flag(win.imgPCEAP, Config_Model.PPCEBP);
                win.txbPCEAP.Text = Config_Model.PPCEBP == "0" ? "Block Erase" : Config_Model.PPCEBP == "1" ? "Full Erase" : "No Erase";

                // What only STM32 configurations hold.
                Visibility only32 = stm32 ? Visibility.Visible : Visibility.Collapsed;
                win.grdBlockNo.Visibility = win.gbbtloder.Visibility = win.grdVerifyDevice.Visibility = only32;
                win.grdComunication.Visibility = win.stotp.Visibility = win.stkUBP.Visibility = only32;
                win.grdEncriptionnMfg.Visibility = only32;
                win.txbblockno.Text = Config_Model.SAVEBLOCKNUMBER;
                win.txtblversion.Text = Config_Model.BL_Version;
                Show_Flag(win.imgVD, Config_Model.Verify_Device_ID);
                win.txbComTyp.Text = Config_Model.Comm_Protocol == "0" ? "SWD" : "JTAG";
                Show_Flag(win.imgPOTB, Config_Model.Mem3_Burn_Mem);
                Show_Flag(win.imgUBP, Config_Model.Unprotect_B4_Prog);
                Show_Flag(win.imgMFG, Config_Model.Mfg_Data_Enable);
                win.txbMfgS.Text = Config_Model.Mfg_Data_Size;
                win.txbMfgA.Text = Config_Model.Mfg_Data_Addr;
                Show_Flag(win.imgEncrp, Config_Model.EncyptioKey_Enable);
                // Key size is kept as the index of 128, 192, 256 bits.
                win.txbEnrkS.Text = Config_Model.EncyptioKey_Size == "1" ? "192" : Config_Model.EncyptioKey_Size == "2" ? "256" : "128";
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
                win.LoadFileNm(Config_Model.hexeditor_bydefualt_flag_flash == "1" ? Config_Model.Flash_Buffer : new byte[0], null, 1, win.wpfhexbox0);
                win.LoadFileNm(Config_Model.hexeditor_bydefualt_flag_eeprom == "1" ? Config_Model.EEPROM_Buffer : new byte[0], null, 2, win.wppEEpromBox);
            }
            catch { }

            TabItem[] tabs = { win.tbitmOByte, win.tbitmOByteStm8l, win.tbitmOByte_STM8AF, win.tbitmOByte_STM32F1,
                               win.tbitmOByte_STM32F4, win.tbitmOByte_STM32G0, win.tbitmOByte_STM32L4 };
            TextBlock[] texts = { win.txtOpt, win.txtOpt8l, win.txtOpt_STM8AF, win.txtOpt_STM32F1,
                                  win.txtOpt_STM32F4, win.txtOpt_STM32G0, win.txtOpt_STM32L4 };
            int family = part.Contains("STM8L") ? 1 : part.Contains("STM8AF") ? 2 : part.Contains("STM8") ? 0
                : part.Contains("STM32F1") ? 3 : part.Contains("STM32F4") ? 4 : part.Contains("STM32G0") ? 5
                : part.Contains("STM32L4") ? 6 : -1;
            for (int i = 0; i < tabs.Length; i++)
                tabs[i].Visibility = i == family ? Visibility.Visible : Visibility.Collapsed;
            if (family < 0)
                return;
            texts[family].Text = Config_Model.Option_byte_text_data;
            try
            {
                // The STM8 layouts come first: they set the Check_ flags the option-byte update
                // reads while the boxes are filled. The part's Part_id is its Opt_id in Option_Byte.
                if (family <= 2)
                    win.opt_layout_option(part);
                if (family == 0)
                    win.Load_database(Config_Model.G_DEVICE_PART_ID);
                else if (family == 1)
                    win.Load_database_8l(Config_Model.G_DEVICE_PART_ID);
                else if (family == 2)
                    win.Load_database_8AF(Config_Model.G_DEVICE_PART_ID);
                else if (family == 3)
                    BAL.Business.STM32F1.Load_database_STM32F1();
                else if (family == 4)
                    SOLVONOR.STN32F4.Load_database_STM23F4();
                else if (family == 5)
                    SOLVONOR.STM32G0.Load_database_STM32G0();
                else
                    SOLVONOR.STM32L4.Load_database_STM32L4();
            }
            catch { }
        }

        // "255" on, anything else off: the icons MainWindow shows for a flag.
        private static void Show_Flag(Image img, string flag)
        {
            img.Source = new BitmapImage(new Uri(flag == "255" ? @"image\camera_test.ico" : @"image\cut.ico", UriKind.Relative));
        }
    }
}
