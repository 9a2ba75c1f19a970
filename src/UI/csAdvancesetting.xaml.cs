/*
 * Lets the user place three regions in the device flash and edit the serial and manufacturer bytes
 * in two hex boxes. The regions are an 8-byte serial number block, a manufacturer data block and a
 * set of encryption keys. Each enable radio button, address box and combo handler re-parses all
 * three regions from Config_Model and the window's tamp_ fields. It then checks the changed region
 * against the flash range and the other enabled regions, and sets that region's Verified flag, the
 * message line and the Apply button. The serial and manufacturer addresses and the manufacturer
 * size go into Config_Model while typing; enable states, increment, serial base and encryption
 * settings wait in tamp_ fields until Apply saves both hex boxes through SaveFile and Edit_buffer,
 * copies them and closes, while Cancel restores only the three live-written values.
 */
using IOFlasher.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace IOFlasher.UI
{
    /// <summary>
    /// Interaction logic for csAdvancesetting.xaml
    /// </summary>
    public partial class csAdvancesetting : Window
    {
        /// <summary>
        /// Filled by SaveFile with the bytes of the hex box just saved. btnApply_Click reads it
        /// right after each SaveFile call, so each save must be followed by its own copy before the
        /// next save overwrites it.
        /// </summary>
        public byte[] Edit_buffer;

        byte[] Menufacture_Buff = new byte[256];
        /// <summary>
        /// Device flash bounds, parsed as hex from Config_Model.FLASHADDRESS and FLASHSIZE. Only
        /// the two serial number handlers set them. The manufacturer and encryption handlers read
        /// whatever those last stored, and both fields stay zero until one of them has run.
        /// </summary>
        int flash_Start_addres = 0;
        int flash_end_adress = 0;

        /// <summary>
        /// Field initializers run before the constructor body, so these hold Config_Model as it was
        /// when the dialog opened. tamp_SnEnable then follows the radio buttons as "255" or "0",
        /// tamp_SnIncrement follows the increment box until Apply, and tamp_SnMemAddress is read
        /// only by Cancel.
        /// </summary>
        string tamp_SnEnable = Config_Model.SnEnable;
        string tamp_SnMemAddress = Config_Model.SnMemAddress;
        string tamp_SnIncrement = Config_Model.SnIncrement;

        /// <summary>
        /// tamp_Mfg_Data_Enable follows the radio buttons and is what the overlap checks test. The
        /// address and size copies are read only by Cancel, to undo the values the text handlers
        /// write into Config_Model as the user types.
        /// </summary>
        string tamp_Mfg_Data_Enable = Config_Model.Mfg_Data_Enable;
        string tamp_Mfg_Data_Addr = Config_Model.Mfg_Data_Addr;
        string tamp_Mfg_Data_Size = Config_Model.Mfg_Data_Size;

        /// <summary>
        /// The encryption address copy is updated by the address box and reaches Config_Model only
        /// on Apply. Size and count have no initializer and stay null until the combo handlers fill
        /// them. Size holds the combo text such as "256bits", count a string from "1" to "5".
        /// </summary>
        string tamp_EncyptioKey_Enable = Config_Model.EncyptioKey_Enable;
        string tamp_EncyptioKey_Size;
        string tamp_EncyptioKey_Addr = Config_Model.EncyptioKey_Addr;
        string tamp_NoOf_EncyptioKey;

        /// <summary>
        /// One flag per region. A handler clears its own flag when its region fails, and Apply is
        /// enabled again only from a branch that finds the other two flags true. They start true,
        /// so a region whose handler never runs counts as valid.
        /// </summary>
        bool SN_Verified = true;
        bool MFG_Verified = true;
        bool Encypt_Verified = true;

        /// <summary>
        /// cofigByDefualt selects combo entries by index, so both lists are filled before it runs.
        /// </summary>
        public csAdvancesetting()
        {
            InitializeComponent();
            // This stays true while the dialog is open. Apply clears it, and the Advance button
            // that opened the dialog clears it once the dialog is closed any other way.
            Config_Model.IsAdvanceEnable = true;
            // Only the values 1 to 5 pass the test, so the key count combo offers 1 to 5 keys and
            // a count's index is the count minus one.
            for (int i = 1; i <= 256; i++)
            {
                if (i <= 5)
                {
                    cbnok.Items.Add(i);
                }
            }
            // The positions 0, 1 and 2 of this list are the stored key size values "0", "1" and
            // "2". The handlers turn this text into 16, 24 or 32 bytes per key.
            cbEnrpSize.Items.Add("128bits");
            cbEnrpSize.Items.Add("192bits");
            cbEnrpSize.Items.Add("256bits");
            // Setting radio buttons, text and selections there raises the same Checked,
            // TextChanged and SelectionChanged handlers the user triggers, so the first region
            // checks run during construction.
            cofigByDefualt();
            txtMfgsize.Text = Config_Model.Mfg_Data_Size;
        }

        /// <summary>
        /// Enable settings are stored as "255" for on and "0" for off; any other value checks
        /// neither radio button and leaves the controls as the markup set them. The serial radio
        /// and address box are set first. Their handlers fill the flash bound fields that the
        /// manufacturer and encryption checks raised later in this method read.
        /// </summary>
        void cofigByDefualt()
        {
            if (Config_Model.SnEnable == "255")
            {
                rbSNPEnable.IsChecked = true;
                txtMemAddress.IsEnabled = true;
                txtIncrementBy.IsEnabled = true;
                // ReadOnly keeps the serial hex box from being edited while the serial block is
                // disabled; the disable handler sets it back.
                wpfhexboxSn.ReadOnly = false;
            }
            if (Config_Model.SnEnable == "0")
            {
                rbSNPDisable.IsChecked = true;
                txtMemAddress.IsEnabled = false;
                txtIncrementBy.IsEnabled = false;
                wpfhexboxSn.ReadOnly = true;
            }
            // The result of clsCommon.fromLoc replaces the stored serial buffer before it is shown
            // in the hex box.
            Config_Model.Snbase_Buff = clsCommon.fromLoc(Config_Model.Snbase_Buff, 0, Config_Model.Snbase_Buff.Length);
            ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Snbase_Buff, null, 3, wpfhexboxSn);

            // Mfg_Data_Size is a decimal byte count, unlike the hex addresses. A non-numeric size
            // makes Convert.ToInt32 throw here, inside the constructor.
            Config_Model.Mfg_Buff = clsCommon.fromLoc(Config_Model.Mfg_Buff, 0, Convert.ToInt32(Config_Model.Mfg_Data_Size));
            ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Mfg_Buff, null, 4, wpfhexboxmem);

            // Assigning these raises the TextChanged handlers, which filter the text; the address
            // handler also runs the full serial region check and writes the value back to
            // Config_Model.
            txtMemAddress.Text = Config_Model.SnMemAddress;
            txtIncrementBy.Text = Config_Model.SnIncrement;
            txtSerialNBase.Text = Config_Model.SnSerialBase;

            // Checking this radio runs rbMFGEnable_Checked, which uses the flash bounds the serial
            // handlers set just before.
            if (Config_Model.Mfg_Data_Enable == "255")
            {
                rbMFGEnable.IsChecked = true;
                txtMFGAddress.IsEnabled = true;
                txtMfgsize.IsEnabled = true;
                wpfhexboxmem.ReadOnly = false;
            }
            if (Config_Model.Mfg_Data_Enable == "0")
            {
                rbMFGDisable.IsChecked = true;
                txtMFGAddress.IsEnabled = false;
                txtMfgsize.IsEnabled = false;
                wpfhexboxmem.ReadOnly = true;
            }
            txtMFGAddress.Text = Config_Model.Mfg_Data_Addr;
            txtMfgsize.Text = Config_Model.Mfg_Data_Size;
 
            if (Config_Model.EncyptioKey_Enable == "255")
            {
                rbEncrpEnable.IsChecked = true;
                txtEcrypAdr.IsEnabled = true;
                cbEnrpSize.IsEnabled = true;
                cbnok.IsEnabled = true;
            }
            if (Config_Model.EncyptioKey_Enable == "0")
            {
                rbEncrpDisable.IsChecked = true;
                txtEcrypAdr.IsEnabled = false;
                cbEnrpSize.IsEnabled = false;
                cbnok.IsEnabled = false;
            }
            // Assigning this raises txtEcrypAdr_TextChanged, which also copies the value into
            // tamp_EncyptioKey_Addr for the later checks.
            txtEcrypAdr.Text = Config_Model.EncyptioKey_Addr;

            // Stored key sizes "22", "36" and "50" are rewritten to the combo index form "0", "1"
            // and "2". The combo index below is read from the stored value after this rewrite.
            if (Config_Model.EncyptioKey_Size == "22")
                Config_Model.EncyptioKey_Size = "0";
            else if (Config_Model.EncyptioKey_Size == "36")
                Config_Model.EncyptioKey_Size = "1";
            else if (Config_Model.EncyptioKey_Size == "50")
                Config_Model.EncyptioKey_Size = "2";

            // After the rewrite, stored "36" becomes "1" and selects "192bits". The
            // SelectionChanged it raises runs before any key count is set; Convert.ToInt16 turns
            // the still-null count into 0, so that first check sees a key area ending one byte
            // below its start.
            cbEnrpSize.SelectedIndex = Convert.ToInt32(Config_Model.EncyptioKey_Size);
            // The count is stored as the count itself, so "3" selects index 2, the entry 3.
            cbnok.SelectedIndex = Convert.ToInt32(Config_Model.NoOf_EncyptioKey) - 1;

            // Setting SelectedIndex above raises cbEnrpSize_SelectionChanged, which stores the
            // combo text such as "192bits" in tamp_EncyptioKey_Size. This line keeps that combo
            // text, so the size lookups match the "…bits" strings.
            tamp_EncyptioKey_Size = Convert.ToString(cbEnrpSize.SelectedValue);
            // cbnok_SelectionChanged, raised just above, already stored the count as text; this
            // sets the same value again from Config_Model.
            tamp_NoOf_EncyptioKey = Config_Model.NoOf_EncyptioKey;

            string message = "Default setting :Serial No Enable :" + Config_Model.SnEnable +
                "    Memory Address :" + txtMemAddress.Text +
                "    Serial No Increase :" + Config_Model.SnIncrement +
                "    Serial No Base :" + txtSerialNBase.Text;

            // Records the serial settings as loaded, in the main window's log file.
            clsFile.LogWrite(message, ((MainWindow)Application.Current.MainWindow).logfilepath);
        }
        
        /// <summary>
        /// The serial block's start comes from Config_Model.SnMemAddress, which the address box
        /// keeps current. The checks run in order: inside flash, then overlap with manufacturer
        /// data if it is enabled, then overlap with the keys if they are enabled. The first failure
        /// turns the address red, writes the message, disables Apply and clears SN_Verified.
        /// </summary>
        private void rbSNPEnable_Checked(object sender, RoutedEventArgs e)
        {
            txtMemAddress.IsEnabled = true;
            txtIncrementBy.IsEnabled = true;
            wpfhexboxSn.ReadOnly = false;
            tamp_SnEnable = "255";

            int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
            // The serial block is always 8 bytes, so its last byte is start + 7; start 0x10 gives
            // end 0x17.
            int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

            int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
            // The address is hex but the size is decimal: address "20" with size "16" gives 0x20 +
            // 16 - 1 = 0x2F.
            int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

            int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
            int tamp_serial_key_Size = 0;

            // Bytes per key are the bit count divided by 8. Any other text, including null before
            // a selection, leaves 0, which makes the key area end one byte below its start.
            if (tamp_EncyptioKey_Size == "128bits")
                tamp_serial_key_Size = 16;
            else if (tamp_EncyptioKey_Size == "192bits")
                tamp_serial_key_Size = 24;
            else if (tamp_EncyptioKey_Size == "256bits")
                tamp_serial_key_Size = 32;

            // The key area ends at start + bytes per key × count - 1. Start 0x100, "192bits" and 2
            // keys give 0x100 + 48 - 1 = 0x12F.
            int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

            flash_Start_addres = int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber);
            // Here the end is start plus size with no minus one. FLASHADDRESS "8000" and FLASHSIZE
            // "1000" give 0x9000, one above the 0x8FFF the address box handler computes, and
            // whichever of the two ran last sets the bound the other handlers use.
            flash_end_adress = flash_Start_addres + int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber);

            // The whole 8-byte block must lie inside flash. The out-of-range branch is decided
            // before any overlap test.
            if (tamp_sn_start_address >= flash_Start_addres && tamp_sn_end_address <= flash_end_adress)
            {
                // A conflict is found when the first or last serial byte falls inside the
                // manufacturer range, and only while manufacturer data is enabled in this dialog.
                // The manufacturer test comes first, so when both conflicts exist only its message
                // shows.
                if ((tamp_sn_start_address >= tamp_MFG_Data_Addr && tamp_sn_start_address <= end_MFG_Data_Addr ||
                    tamp_sn_end_address >= tamp_MFG_Data_Addr && tamp_sn_end_address <= end_MFG_Data_Addr)
                    && tamp_Mfg_Data_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txtMemAddress.Text + "] Address Overwriting with Manufacture Memory.";
                    txtMemAddress.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    SN_Verified = false;
                }
                else if ((tamp_sn_start_address >= startencrypt_adress && tamp_sn_start_address <= endencrypt_adress ||
                    tamp_sn_end_address >= startencrypt_adress && tamp_sn_end_address <= endencrypt_adress)
                    && tamp_EncyptioKey_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txtMemAddress.Text + "] Address Overwriting with Encryption Memory.";
                    txtMemAddress.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    SN_Verified = false;
                }
                else
                {
                    // On success the hex box is reloaded from the stored serial buffer and the
                    // message line is cleared.
                    txbmsg.Text = "";
                    txtMemAddress.Foreground = Brushes.Black;
                    ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Snbase_Buff, null, 3, wpfhexboxSn);
                    SN_Verified = true;
                    // Apply comes back only when the other two regions have also passed. Otherwise
                    // it stays disabled with an empty message line, because the message was
                    // cleared just above.
                    if (MFG_Verified && Encypt_Verified)
                    {
                        btnApply.IsEnabled = true;
                        txbmsg.Text = "";
                    }
                }
            }
            else
            {
                txtMemAddress.Foreground = Brushes.Red;
                btnApply.IsEnabled = false;
                SN_Verified = false;
                txbmsg.Text = "This [0x" + txtMemAddress.Text + "] Address is out of Memory space of selected device.";
            }
        }

        /// <summary>
        /// With the serial block off, its address needs no check, so the flag is set true straight
        /// away. Flags of other regions are not re-checked, so a region that failed only because of
        /// the serial block stays flagged until its own handler runs again.
        /// </summary>
        private void rbSNPDisable_Checked(object sender, RoutedEventArgs e)
        {
            txtMemAddress.IsEnabled = false;
            txtIncrementBy.IsEnabled = false;
            wpfhexboxSn.ReadOnly = true;
            tamp_SnEnable = "0";
            txtMemAddress.Foreground = Brushes.Black;
            SN_Verified = true;
            if (MFG_Verified && Encypt_Verified)
            {
                btnApply.IsEnabled = true;
                txbmsg.Text = "";
            }
        }

        /// <summary>
        /// Runs on every keystroke and at construction when the text is first assigned, checking
        /// the typed address the same way as rbSNPEnable_Checked.
        /// </summary>
        private void txtMemAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            int selectionStart = txt.SelectionStart;
            // Removes anything that is not a hex digit, so "0x1G" becomes "01".
            txt.Text = Regex.Replace(txt.Text, "[^0-9a-fA-F]", "");
            // Puts the caret back at the position it had before the text was replaced.
            txt.SelectionStart = selectionStart;
            txt.Foreground = Brushes.Black;

            // An empty box returns before int.Parse, which would throw on an empty string.
            // Config_Model.SnMemAddress keeps its previous value.
            if (txt.Text == "")
                return;

            // Parsing hex into int accepts up to eight digits. Eight digits with the top bit set,
            // such as "FFFFFFF0", come out negative and fail the flash test; nine or more
            // significant digits make int.Parse throw OverflowException.
            int tamp_sn_start_address = int.Parse(txt.Text, System.Globalization.NumberStyles.HexNumber);
            int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

            int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
            int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

            int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
            int tamp_serial_key_Size = 0;

            if (tamp_EncyptioKey_Size == "128bits")
                tamp_serial_key_Size = 16;
            else if (tamp_EncyptioKey_Size == "192bits")
                tamp_serial_key_Size = 24;
            else if (tamp_EncyptioKey_Size == "256bits")
                tamp_serial_key_Size = 32;

            int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey)) - 1;

            flash_Start_addres = int.Parse(Config_Model.FLASHADDRESS, System.Globalization.NumberStyles.HexNumber);
            // With the minus one the end is the last flash byte. FLASHADDRESS "8000" and FLASHSIZE
            // "1000" give 0x8FFF, so a serial block at 0x8FF8 passes and one at 0x8FF9 (ending at
            // 0x9000) does not.
            flash_end_adress = flash_Start_addres + int.Parse(Config_Model.FLASHSIZE, System.Globalization.NumberStyles.HexNumber) - 1;

            // Stored before the checks, so even a rejected address stays in Config_Model and the
            // other handlers see it at once. Cancel puts back the value captured when the dialog
            // opened.
            Config_Model.SnMemAddress = txt.Text;

            if (tamp_sn_start_address >= flash_Start_addres && tamp_sn_end_address <= flash_end_adress)
            {
                if ((tamp_sn_start_address >= tamp_MFG_Data_Addr && tamp_sn_start_address <= end_MFG_Data_Addr ||
                    tamp_sn_end_address >= tamp_MFG_Data_Addr && tamp_sn_end_address <= end_MFG_Data_Addr)
                    && tamp_Mfg_Data_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txt.Text + "] Address Overwriting with Manufacture Memory.";
                    txt.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    SN_Verified = false;
                }
                else if ((tamp_sn_start_address >= startencrypt_adress && tamp_sn_start_address <= endencrypt_adress ||
                    tamp_sn_end_address >= startencrypt_adress && tamp_sn_end_address <= endencrypt_adress)
                    && tamp_EncyptioKey_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txtMemAddress.Text + "] Address Overwriting with Encryption Memory.";
                    txt.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    SN_Verified = false;
                }
                else
                {
                    txbmsg.Text = "";
                    txt.Foreground = Brushes.Black;
                    ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Snbase_Buff, null, 3, wpfhexboxSn);
                    SN_Verified = true;
                    if (MFG_Verified && Encypt_Verified)
                    {
                        btnApply.IsEnabled = true;
                        txbmsg.Text = "";
                    }
                }
            }
            else
            {
                txt.Foreground = Brushes.Red;
                btnApply.IsEnabled = false;
                SN_Verified = false;
                txbmsg.Text = "This [0x" + txt.Text + "] Address is out of Memory space of selected device.";
            }
        }

        /// <summary>
        /// Decimal digits only. Exactly "00" becomes "01"; other text, including an empty box, is
        /// kept as typed. The value reaches Config_Model only on Apply.
        /// </summary>
        private void txtIncrementBy_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            int selectionStart = txt.SelectionStart;
            txt.Text = Regex.Replace(txt.Text, "[^0-9]", "");
            txt.SelectionStart = selectionStart;
            if (txt.Text == "00")
                txt.Text = "01";
            tamp_SnIncrement = txt.Text;
        }

        /// <summary>
        /// Hex digits only, with no range check. Apply copies this text into
        /// Config_Model.SnSerialBase as it stands.
        /// </summary>
        private void txtSerialNBase_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            int selectionStart = txt.SelectionStart;
            txt.Text = Regex.Replace(txt.Text, "[^0-9a-fA-F]", "");
            txt.SelectionStart = selectionStart;
        }

        /// <summary>
        /// Works like the serial enable handler for the manufacturer block, but it tests overlap
        /// with the keys before overlap with the serial block. It does not recompute the flash
        /// bounds.
        /// </summary>
        private void rbMFGEnable_Checked(object sender, RoutedEventArgs e)
        {
            txtMFGAddress.IsEnabled = true;
            txtMfgsize.IsEnabled = true;
            wpfhexboxmem.ReadOnly = false;
            tamp_Mfg_Data_Enable = "255";

            int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
            int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

            int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
            int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

            int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
            int tamp_serial_key_Size = 0;

            if (tamp_EncyptioKey_Size == "128bits")
                tamp_serial_key_Size = 16;
            else if (tamp_EncyptioKey_Size == "192bits")
                tamp_serial_key_Size = 24;
            else if (tamp_EncyptioKey_Size == "256bits")
                tamp_serial_key_Size = 32;

            int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

            // The bounds are whatever a serial handler last stored. While both are still zero, any
            // region that does not end at or below address 0 fails here.
            if (tamp_MFG_Data_Addr >= flash_Start_addres && end_MFG_Data_Addr <= flash_end_adress)
            {
                // The serial test that follows also catches a manufacturer range covering the
                // whole serial block. Address 0x10 with size 32 spans 0x10 to 0x2F, which contains
                // a serial block at 0x18 to 0x1F although neither end of the manufacturer range
                // falls inside it.
                if ((tamp_MFG_Data_Addr >= startencrypt_adress && tamp_MFG_Data_Addr <= endencrypt_adress ||
                    end_MFG_Data_Addr >= startencrypt_adress && end_MFG_Data_Addr <= endencrypt_adress)
                    && tamp_EncyptioKey_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txtMFGAddress.Text + "] Address Overwriting with Encryption Memory.";
                    txtMFGAddress.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    MFG_Verified = false;
                }
                else if ((tamp_MFG_Data_Addr >= tamp_sn_start_address && tamp_MFG_Data_Addr <= tamp_sn_end_address ||
                    end_MFG_Data_Addr >= tamp_sn_start_address && end_MFG_Data_Addr <= tamp_sn_end_address ||
                    tamp_MFG_Data_Addr <= tamp_sn_start_address && end_MFG_Data_Addr >= tamp_sn_end_address)
                    && tamp_SnEnable == "255")
                {
                    txbmsg.Text = "This [0x" + txtMFGAddress.Text + "] Address Overwriting with Serial No Memory.";
                    txtMFGAddress.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    MFG_Verified = false;
                }
                else
                {
                    txbmsg.Text = "";
                    txtMFGAddress.Foreground = Brushes.Black;
                    ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Mfg_Buff, null, 4, wpfhexboxmem);
                    MFG_Verified = true;
                    if (SN_Verified && Encypt_Verified)
                    {
                        btnApply.IsEnabled = true;
                        txbmsg.Text = "";
                    }
                }
            }
            else
            {
                txtMFGAddress.Foreground = Brushes.Red;
                btnApply.IsEnabled = false;
                MFG_Verified = false;
                txbmsg.Text = "This [0x" + txtMFGAddress.Text + "] Address is out of Memory space of selected device.";
            }
        }

        /// <summary>
        /// Like the serial disable handler: the manufacturer flag is set true without a check, and
        /// flags that failed because of this block are left until their own handlers run again.
        /// </summary>
        private void rbMFGDisable_Checked(object sender, RoutedEventArgs e)
        {
            txtMFGAddress.IsEnabled = false;
            txtMfgsize.IsEnabled = false;
            wpfhexboxmem.ReadOnly = true;
            tamp_Mfg_Data_Enable = "0";
            txtMFGAddress.Foreground = Brushes.Black;
            MFG_Verified = true;
            if (SN_Verified && Encypt_Verified)
            {
                btnApply.IsEnabled = true;
                txbmsg.Text = "";
            }
        }

        /// <summary>
        /// Checks the typed manufacturer address against flash, the keys and the serial block, in
        /// that order, with the size taken from Config_Model.Mfg_Data_Size.
        /// </summary>
        private void txtMFGAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            int selectionStart = txt.SelectionStart;
            txt.Text = Regex.Replace(txt.Text, "[^0-9a-fA-F]", "");
            txt.SelectionStart = selectionStart;
            txt.Foreground = Brushes.Black;

            int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
            int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

            if (txt.Text == "")
                return;
            int tamp_MFG_Data_Addr = int.Parse(txt.Text, System.Globalization.NumberStyles.HexNumber);
            int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

            int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
            int tamp_serial_key_Size = 0;

            if (tamp_EncyptioKey_Size == "128bits")
                tamp_serial_key_Size = 16;
            else if (tamp_EncyptioKey_Size == "192bits")
                tamp_serial_key_Size = 24;
            else if (tamp_EncyptioKey_Size == "256bits")
                tamp_serial_key_Size = 32;

            int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

            // Written before the checks, as the serial address is; Cancel restores it from
            // tamp_Mfg_Data_Addr.
            Config_Model.Mfg_Data_Addr = txt.Text;

            if (tamp_MFG_Data_Addr >= flash_Start_addres && end_MFG_Data_Addr <= flash_end_adress)
            {
                if ((tamp_MFG_Data_Addr >= startencrypt_adress && tamp_MFG_Data_Addr <= endencrypt_adress ||
                    end_MFG_Data_Addr >= startencrypt_adress && end_MFG_Data_Addr <= endencrypt_adress)
                    && tamp_EncyptioKey_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txt.Text + "] Address Overwriting with Encryption Memory.";
                    txt.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    MFG_Verified = false;
                }
                else if ((tamp_MFG_Data_Addr >= tamp_sn_start_address && tamp_MFG_Data_Addr <= tamp_sn_end_address ||
                    end_MFG_Data_Addr >= tamp_sn_start_address && end_MFG_Data_Addr <= tamp_sn_end_address ||
                    tamp_MFG_Data_Addr <= tamp_sn_start_address && end_MFG_Data_Addr >= tamp_sn_end_address)
                    && tamp_SnEnable == "255")
                {
                    txbmsg.Text = "This [0x" + txt.Text + "] Address Overwriting with Serial No Memory.";
                    txt.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    MFG_Verified = false;
                }
                else
                {
                    txbmsg.Text = "";
                    txt.Foreground = Brushes.Black;
                    ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Mfg_Buff, null, 4, wpfhexboxmem);
                    MFG_Verified = true;
                    if (SN_Verified && Encypt_Verified)
                    {
                        btnApply.IsEnabled = true;
                        txbmsg.Text = "";
                    }
                }
            }
            else
            {
                txt.Foreground = Brushes.Red;
                btnApply.IsEnabled = false;
                MFG_Verified = false;
                txbmsg.Text = "This [0x" + txtMFGAddress.Text + "] Address is out of Memory space of selected device.";
            }
        }
        /// <summary>
        /// The size is decimal and limited to 256 bytes. A larger value shows the size message and
        /// clears MFG_Verified without touching Config_Model. An allowed size is stored, then the
        /// block is checked like the address with the new end.
        /// </summary>
        private void txtMfgsize_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            int selectionStart = txt.SelectionStart;
            txt.Text = Regex.Replace(txt.Text, "[^0-9]", "");
            txt.SelectionStart = selectionStart;
            txt.Foreground = Brushes.Black;

            if (txt.Text == "")
                return;

            // The limit is inclusive: "256" passes and "257" fails. "0" also passes, giving an end
            // one byte below the address.
            if (Convert.ToInt32(txt.Text) <= 256)
            {
                int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
                int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

                int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
                int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(txt.Text) - 1;

                int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
                int tamp_serial_key_Size = 0;

                if (tamp_EncyptioKey_Size == "128bits")
                    tamp_serial_key_Size = 16;
                else if (tamp_EncyptioKey_Size == "192bits")
                    tamp_serial_key_Size = 24;
                else if (tamp_EncyptioKey_Size == "256bits")
                    tamp_serial_key_Size = 32;

                int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

                // Stored before the region checks; Cancel restores it from tamp_Mfg_Data_Size.
                Config_Model.Mfg_Data_Size = txt.Text;

                if (tamp_MFG_Data_Addr >= flash_Start_addres && end_MFG_Data_Addr <= flash_end_adress)
                {
                    if ((tamp_MFG_Data_Addr >= startencrypt_adress && tamp_MFG_Data_Addr <= endencrypt_adress ||
                    end_MFG_Data_Addr >= startencrypt_adress && end_MFG_Data_Addr <= endencrypt_adress)
                    && tamp_EncyptioKey_Enable == "255")
                    {
                        txbmsg.Text = "This [0x" + txtMFGAddress.Text + "] Address Overwriting with Encryption Memory.";
                        txt.Foreground = Brushes.Red;
                        btnApply.IsEnabled = false;
                        MFG_Verified = false;
                    }
                    else if ((tamp_MFG_Data_Addr >= tamp_sn_start_address && tamp_MFG_Data_Addr <= tamp_sn_end_address ||
                        end_MFG_Data_Addr >= tamp_sn_start_address && end_MFG_Data_Addr <= tamp_sn_end_address ||
                        tamp_MFG_Data_Addr <= tamp_sn_start_address && end_MFG_Data_Addr >= tamp_sn_end_address)
                        && tamp_SnEnable == "255")
                    {
                        txbmsg.Text = "This [0x" + txtMFGAddress.Text + "] Address Overwriting with Serial No Memory.";
                        txt.Foreground = Brushes.Red;
                        btnApply.IsEnabled = false;
                        MFG_Verified = false;
                    }
                    else
                    {
                        txbmsg.Text = "";
                        txt.Foreground = Brushes.Black;
                        // The address box is reset too, since an earlier size may have been what
                        // turned it red.
                        txtMFGAddress.Foreground = Brushes.Black;
                        ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Mfg_Buff, null, 4, wpfhexboxmem);
                        MFG_Verified = true;
                        if (SN_Verified && Encypt_Verified)
                        {
                            btnApply.IsEnabled = true;
                            txbmsg.Text = "";
                        }
                    }
                }
                else
                {
                    txt.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    MFG_Verified = false;
                    txbmsg.Text = "This [0x" + txtMFGAddress.Text + "] Address is out of Memory space of selected device.";
                }
            }
            else
            {
                txt.Foreground = Brushes.Red;
                btnApply.IsEnabled = false;
                MFG_Verified = false;
                txbmsg.Text = "Menufecturer data size should be less than or equal to 256";
            }
        }

        /// <summary>
        /// Checks the key area against flash, then manufacturer data, then the serial block, using
        /// only the first-or-last-byte test. This handler has no branch for a passing check, so
        /// with no conflict the flag, message and Apply button keep their current state.
        /// </summary>
        private void rbEncrpEnable_Checked(object sender, RoutedEventArgs e)
        {
            txtEcrypAdr.IsEnabled = true;
            cbEnrpSize.IsEnabled = true;
            cbnok.IsEnabled = true;
            tamp_EncyptioKey_Enable = "255";

            int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
            int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

            int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
            int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

            int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
            int tamp_serial_key_Size = 0;

            if (tamp_EncyptioKey_Size == "128bits")
                tamp_serial_key_Size = 16;
            else if (tamp_EncyptioKey_Size == "192bits")
                tamp_serial_key_Size = 24;
            else if (tamp_EncyptioKey_Size == "256bits")
                tamp_serial_key_Size = 32;

            int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

            // The flash bounds here are the ones a serial handler last stored.
            if (startencrypt_adress >= flash_Start_addres && endencrypt_adress <= flash_end_adress)
            {
                if ((startencrypt_adress >= tamp_MFG_Data_Addr && startencrypt_adress <= end_MFG_Data_Addr ||
                    endencrypt_adress >= tamp_MFG_Data_Addr && endencrypt_adress <= end_MFG_Data_Addr)
                    && tamp_Mfg_Data_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address Overwriting with Manufacture Memory.";
                    txtEcrypAdr.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    Encypt_Verified = false;
                }
                else if ((startencrypt_adress >= tamp_sn_start_address && startencrypt_adress <= tamp_sn_end_address ||
                    endencrypt_adress >= tamp_sn_start_address && endencrypt_adress <= tamp_sn_end_address)
                    && tamp_SnEnable == "255")
                {
                    txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address Overwriting with Serial No Memory.";
                    txtEcrypAdr.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    Encypt_Verified = false;
                }
            }
            else
            {
                txtEcrypAdr.Foreground = Brushes.Red;
                btnApply.IsEnabled = false;
                Encypt_Verified = false;
                txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address is out of Memory space of selected device.";
            }
        }

        /// <summary>
        /// Switching the keys off sets their flag true without a check; Apply returns only if the
        /// other two flags are true.
        /// </summary>
        private void rbEncrpDisable_Checked(object sender, RoutedEventArgs e)
        {
            txtEcrypAdr.IsEnabled = false;
            cbEnrpSize.IsEnabled = false;
            cbnok.IsEnabled = false;
            tamp_EncyptioKey_Enable = "0";
            txtEcrypAdr.Foreground = Brushes.Black;
            Encypt_Verified = true;
            if (MFG_Verified && SN_Verified)
            {
                btnApply.IsEnabled = true;
                txbmsg.Text = "";
            }
        }

        /// <summary>
        /// The typed address goes only to tamp_EncyptioKey_Addr, so Cancel has nothing to restore
        /// for it and Apply is what copies it to Config_Model. The key area length uses the current
        /// combo size and count.
        /// </summary>
        private void txtEcrypAdr_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            int selectionStart = txt.SelectionStart;
            txt.Text = Regex.Replace(txt.Text, "[^0-9a-fA-F]", "");
            txt.SelectionStart = selectionStart;
            txt.Foreground = Brushes.Black;

            int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
            int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

            int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
            int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

            // The serial and manufacturer values are parsed before this early return, so they are
            // parsed even when the box is empty.
            if (txt.Text == "")
                return;

            int startencrypt_adress = int.Parse(txt.Text, System.Globalization.NumberStyles.HexNumber);
            int tamp_serial_key_Size = 0;

            if (tamp_EncyptioKey_Size == "128bits")
                tamp_serial_key_Size = 16;
            else if (tamp_EncyptioKey_Size == "192bits")
                tamp_serial_key_Size = 24;
            else if (tamp_EncyptioKey_Size == "256bits")
                tamp_serial_key_Size = 32;

            int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

            // Stored before the checks; the combo and radio handlers read the key start from this
            // field.
            tamp_EncyptioKey_Addr = txt.Text;

            if (startencrypt_adress >= flash_Start_addres && endencrypt_adress <= flash_end_adress)
            {
                if ((startencrypt_adress >= tamp_MFG_Data_Addr && startencrypt_adress <= end_MFG_Data_Addr ||
                    endencrypt_adress >= tamp_MFG_Data_Addr && endencrypt_adress <= end_MFG_Data_Addr)
                    && tamp_Mfg_Data_Enable == "255")
                {
                    txbmsg.Text = "This [0x" + txt.Text + "] Address Overwriting with Manufacture Memory.";
                    txt.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    Encypt_Verified = false;
                }
                else if ((startencrypt_adress >= tamp_sn_start_address && startencrypt_adress <= tamp_sn_end_address ||
                    endencrypt_adress >= tamp_sn_start_address && endencrypt_adress <= tamp_sn_end_address)
                    && tamp_SnEnable == "255" )
                {
                    txbmsg.Text = "This [0x" + txt.Text + "] Address Overwriting with Serial No Memory.";
                    txt.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    Encypt_Verified = false;
                }
                else
                {
                    txbmsg.Text = "";
                    txt.Foreground = Brushes.Black;
                    Encypt_Verified = true;
                    if (MFG_Verified && SN_Verified)
                    {
                        btnApply.IsEnabled = true;
                        txbmsg.Text = "";
                    }
                }
            }
            else
            {
                txt.Foreground = Brushes.Red;
                btnApply.IsEnabled = false;
                Encypt_Verified = false;
                txbmsg.Text = "This [0x" + txt.Text + "] Address is out of Memory space of selected device.";
            }
        }

        /// <summary>
        /// Re-checks the key area with the new size. Moving from "128bits" to "256bits" with 2 keys
        /// moves the end from start + 31 to start + 63.
        /// </summary>
        private void cbEnrpSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and SelectedValue would then be null.
            if (cbEnrpSize.SelectedIndex > -1)
            {
                tamp_EncyptioKey_Size = cbEnrpSize.SelectedValue.ToString();

                int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
                int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

                int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
                int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

                int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
                int tamp_serial_key_Size = 0;

                if (tamp_EncyptioKey_Size == "128bits")
                    tamp_serial_key_Size = 16;
                else if (tamp_EncyptioKey_Size == "192bits")
                    tamp_serial_key_Size = 24;
                else if (tamp_EncyptioKey_Size == "256bits")
                    tamp_serial_key_Size = 32;

                int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

                if (startencrypt_adress >= flash_Start_addres && endencrypt_adress <= flash_end_adress)
                {
                    if ((startencrypt_adress >= tamp_MFG_Data_Addr && startencrypt_adress <= end_MFG_Data_Addr ||
                    endencrypt_adress >= tamp_MFG_Data_Addr && endencrypt_adress <= end_MFG_Data_Addr)
                    && tamp_Mfg_Data_Enable == "255")
                    {
                        txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address Overwriting with Manufacture Memory.";
                        txtEcrypAdr.Foreground = Brushes.Red;
                        btnApply.IsEnabled = false;
                        Encypt_Verified = false;
                    }
                    else if ((startencrypt_adress >= tamp_sn_start_address && startencrypt_adress <= tamp_sn_end_address ||
                        endencrypt_adress >= tamp_sn_start_address && endencrypt_adress <= tamp_sn_end_address)
                        && tamp_SnEnable == "255")
                    {
                        txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address Overwriting with Serial No Memory.";
                        txtEcrypAdr.Foreground = Brushes.Red;
                        btnApply.IsEnabled = false;
                        Encypt_Verified = false;
                    }
                    else
                    {
                        txbmsg.Text = "";
                        txtEcrypAdr.Foreground = Brushes.Black;
                        Encypt_Verified = true;
                        if (MFG_Verified && SN_Verified)
                        {
                            btnApply.IsEnabled = true;
                            txbmsg.Text = "";
                        }
                    }
                }
                else
                {
                    txtEcrypAdr.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    Encypt_Verified = false;
                    txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address is out of Memory space of selected device.";
                }
            }
        }

        /// <summary>
        /// Re-checks the key area with the new count. Start 0x100 with "128bits" and 5 keys ends at
        /// 0x100 + 80 - 1 = 0x14F.
        /// </summary>
        private void cbnok_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbnok.SelectedIndex > -1)
            {
                // The items are ints, so this stores the count as text such as "3".
                tamp_NoOf_EncyptioKey = cbnok.SelectedValue.ToString();

                int tamp_sn_start_address = int.Parse(Config_Model.SnMemAddress, System.Globalization.NumberStyles.HexNumber);
                int tamp_sn_end_address = tamp_sn_start_address + 8 - 1;

                int tamp_MFG_Data_Addr = int.Parse(Config_Model.Mfg_Data_Addr, System.Globalization.NumberStyles.HexNumber);
                int end_MFG_Data_Addr = tamp_MFG_Data_Addr + Convert.ToInt32(Config_Model.Mfg_Data_Size) - 1;

                int startencrypt_adress = int.Parse(tamp_EncyptioKey_Addr, System.Globalization.NumberStyles.HexNumber);
                int tamp_serial_key_Size = 0;

                if (tamp_EncyptioKey_Size == "128bits")
                    tamp_serial_key_Size = 16;
                else if (tamp_EncyptioKey_Size == "192bits")
                    tamp_serial_key_Size = 24;
                else if (tamp_EncyptioKey_Size == "256bits")
                    tamp_serial_key_Size = 32;

                int endencrypt_adress = startencrypt_adress + tamp_serial_key_Size * (Convert.ToInt16(tamp_NoOf_EncyptioKey) ) - 1;

                if (startencrypt_adress >= flash_Start_addres && endencrypt_adress <= flash_end_adress)
                {
                    if ((startencrypt_adress >= tamp_MFG_Data_Addr && startencrypt_adress <= end_MFG_Data_Addr ||
                    endencrypt_adress >= tamp_MFG_Data_Addr && endencrypt_adress <= end_MFG_Data_Addr)
                    && tamp_Mfg_Data_Enable == "255")
                    {
                        txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address Overwriting with Manufacture Memory.";
                        txtEcrypAdr.Foreground = Brushes.Red;
                        btnApply.IsEnabled = false;
                        Encypt_Verified = false;
                    }
                    else if ((startencrypt_adress >= tamp_sn_start_address && startencrypt_adress <= tamp_sn_end_address ||
                        endencrypt_adress >= tamp_sn_start_address && endencrypt_adress <= tamp_sn_end_address)
                        && tamp_SnEnable == "255")
                    {
                        txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address Overwriting with Serial No Memory.";
                        txtEcrypAdr.Foreground = Brushes.Red;
                        btnApply.IsEnabled = false;
                        Encypt_Verified = false;
                    }
                    else
                    {
                        txbmsg.Text = "";
                        txtEcrypAdr.Foreground = Brushes.Black;
                        Encypt_Verified = true;
                        if (MFG_Verified && SN_Verified)
                        {
                            btnApply.IsEnabled = true;
                            txbmsg.Text = "";
                        }
                    }
                }
                else
                {
                    txtEcrypAdr.Foreground = Brushes.Red;
                    btnApply.IsEnabled = false;
                    Encypt_Verified = false;
                    txbmsg.Text = "This [0x" + txtEcrypAdr.Text + "] Address is out of Memory space of selected device.";
                }
            }
        }

        /// <summary>
        /// Copies the tamp_ values and combo selections into Config_Model. The whole body is in a
        /// try with an empty catch, so an exception stops the copy at that point and keeps what was
        /// already assigned; with no key count selected, SelectedValue is null and the last
        /// assignment throws.
        /// </summary>
        private void Apply_setting()
        {
            try
            {
                // Both radio tests copy the same field, so the enable value changes only when one
                // of the pair is checked.
                if (rbSNPEnable.IsChecked == true)
                    Config_Model.SnEnable = tamp_SnEnable;
                if (rbSNPDisable.IsChecked == true)
                    Config_Model.SnEnable = tamp_SnEnable;
                // Increment and serial base are copied whatever the serial enable state.
                Config_Model.SnIncrement = tamp_SnIncrement;
                Config_Model.SnSerialBase = txtSerialNBase.Text;
                ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Snbase_Buff, null, 3, wpfhexboxSn);

                if (rbMFGEnable.IsChecked == true)
                    Config_Model.Mfg_Data_Enable = tamp_Mfg_Data_Enable;
                if (rbMFGDisable.IsChecked == true)
                    Config_Model.Mfg_Data_Enable = tamp_Mfg_Data_Enable;
                ((MainWindow)Application.Current.MainWindow).LoadFileNm(Config_Model.Mfg_Buff, null, 4, wpfhexboxSn);

                if (rbEncrpEnable.IsChecked == true)
                    Config_Model.EncyptioKey_Enable = tamp_EncyptioKey_Enable;
                if (rbEncrpDisable.IsChecked == true)
                    Config_Model.EncyptioKey_Enable = tamp_EncyptioKey_Enable;

                // This is the only place the encryption address reaches Config_Model.
                Config_Model.EncyptioKey_Addr = tamp_EncyptioKey_Addr;

                if (tamp_EncyptioKey_Size == "128bits")
                    tamp_EncyptioKey_Size = "16";
                else if (tamp_EncyptioKey_Size == "192bits")
                    tamp_EncyptioKey_Size = "24";
                else if (tamp_EncyptioKey_Size == "256bits")
                    tamp_EncyptioKey_Size = "32";

                // SelectedValue is null with no selection, which leaves the key size as it was.
                if (Convert.ToString(cbEnrpSize.SelectedValue) == "128bits")
                    Config_Model.EncyptioKey_Size = "0";
                else if (Convert.ToString(cbEnrpSize.SelectedValue) == "192bits")
                    Config_Model.EncyptioKey_Size = "1";
                else if (Convert.ToString(cbEnrpSize.SelectedValue) == "256bits")
                    Config_Model.EncyptioKey_Size = "2";

                // Stored as the count itself, the form cofigByDefualt turns back into an index by
                // subtracting one.
                Config_Model.NoOf_EncyptioKey = cbnok.SelectedValue.ToString();
            }
            catch
            { }
        }

        /// <summary>
        /// Each SaveFile is followed by its own copy because both share Edit_buffer. If a SaveFile
        /// returns early or fails, Edit_buffer keeps what it held before, and that is what gets
        /// stored. Apply_setting runs after the buffers are stored, and an exception anywhere
        /// before Close leaves the window open.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFile(wpfhexboxSn);
                Config_Model.Snbase_Buff = Edit_buffer;
                SaveFile(wpfhexboxmem);
                Config_Model.Mfg_Buff = Edit_buffer;

                Apply_setting();

                Config_Model.IsAdvanceEnable = false;
                this.Close();
            }
            catch
            { }
        }

        /// <summary>
        /// Restores only the three values the text handlers wrote into Config_Model while typing.
        /// Other changes sat in tamp_ fields or the hex boxes and are dropped when the window
        /// closes.
        /// </summary>
        private void btncncle_Click(object sender, RoutedEventArgs e)
        {
            Config_Model.SnMemAddress = tamp_SnMemAddress;
            Config_Model.Mfg_Data_Addr = tamp_Mfg_Data_Addr;
            Config_Model.Mfg_Data_Size = tamp_Mfg_Data_Size;
            this.Close();
        }
        
        /// <summary>
        /// Returns without touching Edit_buffer when the box has no provider. Otherwise
        /// ApplyChanges commits pending edits and Get_Buffer_From_HexBox reads the bytes back into
        /// Edit_buffer. A provider of another type makes the as-cast give null, and the resulting
        /// exception is swallowed with Edit_buffer unchanged.
        /// </summary>
        private void SaveFile(Be.Windows.Forms.HexBox hexBox)
        {
            if (hexBox.ByteProvider == null)
                return;
            try
            {
                Be.Windows.Forms.DynamicFileByteProvider dynamicFileByteProvider = hexBox.ByteProvider as Be.Windows.Forms.DynamicFileByteProvider;
                dynamicFileByteProvider.ApplyChanges();
                Edit_buffer = dynamicFileByteProvider.Get_Buffer_From_HexBox();
            }
            catch (Exception)
            {
            }
        }

        private void wpfhexboxmem_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The two flags are static on DynamicFileByteProvider, so they hold for every provider
            // until the next key press in either hex box. This box sets the manufacturer one and
            // clears the serial one.
            Be.Windows.Forms.DynamicFileByteProvider.IsSerialno_End_Adr = false;
            Be.Windows.Forms.DynamicFileByteProvider.IsMgfno_End_Adr = true;
        }

        private void wpfhexboxSn_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // At position 9 in the line both flags are left as they were. Anywhere else the serial
            // box does the reverse of the manufacturer box.
            if (wpfhexboxSn.CurrentPositionInLine == 9)
            {
            }
            else
            {
                Be.Windows.Forms.DynamicFileByteProvider.IsMgfno_End_Adr = false;
                Be.Windows.Forms.DynamicFileByteProvider.IsSerialno_End_Adr = true;
            }
        }
    }
}
