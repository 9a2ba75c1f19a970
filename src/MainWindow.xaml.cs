using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Be.Windows.Forms;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Public, so code outside this window can reach it. It stays null until something assigns
        /// it.
        /// </summary>
        public DB9 db9;
        /// <summary>
        /// Holds the USB helper. It stays null until assigned, so code that uses it must run after
        /// setup.
        /// </summary>
        USBClass USBPort;
        /// <summary>
        /// Filled with the properties of the devices found on the USB bus. It is null until first
        /// assigned.
        /// </summary>
        List<USBClass.DeviceProperties> ListOfUSBDeviceProperties;
        /// <summary>
        /// Starts false, so the window treats the programmer as absent until detection sets this
        /// flag.
        /// </summary>
        bool MyUSBDeviceConnected = false;
        /// <summary>
        /// The VID, PID and MI checks are tracked separately and all start false, so a partial
        /// match never counts as a connected device.
        /// </summary>
        bool IsVIDValid = false;
        bool IsPIDValid = false;
        bool IsMIValid = false;
        /// <summary>
        /// These are compile-time constants typed UInt32, so any comparison against a reported ID
        /// must use the same unsigned width.
        /// </summary>
        const UInt32 MyDeviceVID = 0x483;
        const UInt32 MyDevicePID = 0x5740;
        /// <summary>
        /// Stays null until a connection is opened. Code that reads or writes the database must
        /// open it first.
        /// </summary>
        SQLiteConnection conn = null;
        /// <summary>
        /// Stays null until a table is loaded into it.
        /// </summary>
        DataTable prog_table;
        /// <summary>
        /// Both st and end start at zero. They are plain ints, so any range built from them is
        /// signed and can go negative if end is below st.
        /// </summary>
        int st = 0;
        int end = 0;
        /// <summary>
        /// Backing field with no initializer, so it is null until a file name is set.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// A const is inlined at every call site when compiled. Other assemblies that read it keep
        /// the old text until they are rebuilt.
        /// </summary>
        public const string SoftwareName = "IOFlasher";
        /// <summary>
        /// Defaults to "STM8S". This is the device name in effect before any other selection is
        /// made.
        /// </summary>
        public string NameDevice = "STM8S";
        /// <summary>
        /// Public and null until assigned. Callers must check it before reading file details.
        /// </summary>
        public System.IO.FileInfo fi;

        /// <summary>
        /// The controls from here on are internal fields of the window, one per named element.
        /// Renaming a field without renaming its element breaks the link between them.
        /// </summary>
        internal MainWindow main_win;
        internal Grid grid_main;
        internal MenuItem MnuOpen;
        internal MenuItem mnuFlashFile;
        internal MenuItem mnuEEPROMFILE;
        internal MenuItem mnuSaveAllfile;
        internal MenuItem btnexit;
        internal MenuItem mnuNewProject;
        internal MenuItem mnuOpenproject;
        internal MenuItem mnuSave;
        internal MenuItem btnprojclose;
        internal MenuItem mnuReadCinfig;
        internal MenuItem mnuSetConfig;
        internal MenuItem program_mnu_alltb;
        internal MenuItem program_mnu_currettb;
        internal MenuItem mnuMonitor;
        internal MenuItem mnuSimkey;
        internal MenuItem mnuErease_io_flasher;
        internal MenuItem mnuLogStatus;
        /// <summary>
        /// Sits among the log menu items, next to the rdAll, rdError and rdWaring filter choices
        /// that follow.
        /// </summary>
        internal CheckBox chkEnableok;
        internal MenuItem mnuLog;
        internal RadioButton rdAll;
        internal RadioButton rdError;
        internal RadioButton rdWaring;
        internal MenuItem mnuAbout;
        internal ToolBar MyToolbar;
        internal Button NewProjectIcon;
        internal Button OpenProjectIcon;
        internal Button SaveProjectIcon;
        internal Button btnRead_Config_mnu;
        internal Button btn_Set_config_mnu;
        internal Button WriteAllTABicon;
        internal Button WriteCurrentTABiCon;
        internal Button btnioflasher;
        internal Button btnsimkey;
        internal Button btnMonitor;
        /// <summary>
        /// The VID and PID text boxes sit next to the device list and status text of the connection
        /// area.
        /// </summary>
        internal TextBox VIDTextBox;
        internal TextBox PIDTextBox;
        internal TextBlock txbststus;
        internal ComboBox FoundDevicesComboBox;
        internal TextBlock txbsnport;
        internal Ellipse ellipSign;
        internal TextBlock txbSavemessage;
        internal TextBlock txbtoolstrip;
        internal TextBox txtonce;
        /// <summary>
        /// A single progress bar is shared by every operation that reports progress.
        /// </summary>
        internal ProgressBar Pgbar;
        internal TextBlock txbdis_comp_name;
        internal TextBlock txbdis_proj_name;
        internal TextBlock txbdis_version;
        internal TextBlock txbflashfilename;
        internal StackPanel spEEfileinfo;
        internal TextBlock txbeepromfilename;
        internal TextBlock txboptionbytefilename;
        internal TextBlock txbflashcheksumleft;
        internal GroupBox gpEEinfo;
        internal TextBlock txbEEpromcheksumleft;
        internal Button btn_serilno;
        internal ToolTip ttsn;
        /// <summary>
        /// Public, unlike most controls here, so code outside this assembly can set the serial
        /// number, target voltage and count texts.
        /// </summary>
        public TextBlock txbserilno;
        internal Button btn_tarvolt;
        public TextBlock txbtargetvolt;
        internal Button btn_cpcount;
        public TextBlock txbcpcount;
        internal Button btnCurrentTb;
        internal Button btnAllTb;
        /// <summary>
        /// The tab control holds one page for flash, one for EEPROM and one option-byte page per
        /// device family. Each page has its own enable check box.
        /// </summary>
        internal TabControl maintab;
        internal TabItem tbitmFlash;
        /// <summary>
        /// Edit enable for the flash hex view. The EEPROM page has its own check box, eeeditenable.
        /// </summary>
        internal CheckBox chkenableedit;
        internal TextBlock txbflshmemcheckumhead;
        internal StackPanel stpFlsadrs;
        internal TextBox txtFlashAdrs;
        internal ComboBox cbflsadrs;
        internal TextBox txtflssize;
        internal TextBlock txtMsg;
        internal Border bdrwinhost;
        /// <summary>
        /// HexBox is a Windows Forms control. It sits inside a WPF Border, so it needs hosting
        /// rather than direct WPF layout.
        /// </summary>
        internal HexBox wpfhexbox0;
        internal TabItem tbitmEEPROM;
        internal CheckBox eeeditenable;
        internal TextBlock txbEEPROmcheckumhead;
        internal Border bdreeo;
        /// <summary>
        /// The second HexBox, for EEPROM, also sits inside its own Border.
        /// </summary>
        internal HexBox wppEEpromBox;
        /// <summary>
        /// The STM8S option-byte page. Each setting is a StackPanel wrapping one ComboBox or
        /// TextBox, so a whole row can be shown or hidden together.
        /// </summary>
        internal TabItem tbitmOByte;
        internal CheckBox chkoptbox;
        internal Border bdrmain;
        internal TextBlock txtOpt;
        internal Grid scrolloptgrid;
        internal StackPanel stkRop;
        internal ComboBox cmbRop;
        internal StackPanel stkUBC;
        internal TextBox txtUbc;
        internal StackPanel stkPCode;
        internal TextBox txtPCODE;
        internal GroupBox gbAltFunRem;
        /// <summary>
        /// The alternate-function remap rows run AFR7 down to AFR0. Only the AFR1 row also carries
        /// its own TextBlock label.
        /// </summary>
        internal StackPanel stkAFR7;
        internal ComboBox cbAFR7;
        internal StackPanel stkAFR6;
        internal ComboBox cbAFR6;
        internal StackPanel stkAFR5;
        internal ComboBox cbAFR5;
        internal StackPanel stkAFR4;
        internal ComboBox cbAFR4;
        internal StackPanel stkAFR3;
        internal ComboBox cbAFR3;
        internal StackPanel stkAFR2;
        internal ComboBox cbAFR2;
        internal StackPanel stkAFR1;
        internal TextBlock txbAFR1;
        internal ComboBox cbAFR1;
        internal StackPanel stkAFR0;
        internal ComboBox cbAFR0;
        internal GroupBox gbOPt3Stm8s;
        internal StackPanel stkHSITRIM;
        internal ComboBox cbHSITRIM;
        internal StackPanel stkLSI_EN;
        internal ComboBox cbLSI_EN;
        internal StackPanel stkIWDG_HW;
        internal ComboBox cbIWGC_HW;
        internal StackPanel stkWWDG_HW;
        internal ComboBox cbWWDG_HW;
        internal StackPanel stkWWDG_HALT;
        internal ComboBox cbWWDG_HALT;
        internal StackPanel stkEXCLK;
        internal ComboBox cbEXCLK;
        internal StackPanel stkCKAWUSEL;
        internal ComboBox cbCKAWUSEL;
        internal StackPanel stkPRSC;
        internal ComboBox cbPRSC;
        internal StackPanel stkHSECNT;
        internal ComboBox cbHSECNT;
        internal StackPanel stkWait;
        internal ComboBox cbWAIT_S;
        internal StackPanel stkReserved;
        internal TextBox txtReserved;
        internal StackPanel stkBOOTLE;
        internal ComboBox cbBOOTLE;
        /// <summary>
        /// The STM8L option-byte page uses the same row pattern, with an "8l" suffix on every name.
        /// </summary>
        internal TabItem tbitmOByteStm8l;
        internal CheckBox chkoptbox8l;
        internal Border bdrmain8l;
        internal TextBlock txtOpt8l;
        internal Grid scrolloptgrid8l;
        internal StackPanel stkRop8l;
        internal ComboBox cmbRop8l;
        internal StackPanel stkUBC8l;
        internal TextBox txtUbc8l;
        internal StackPanel stkPCode8l;
        internal TextBox txtPCODE8l;
        internal StackPanel stkReserv8l;
        internal TextBox txtReserved8l;
        internal GroupBox gbAltFunRem8l;
        internal GroupBox gbOPt3Stm8l;
        internal StackPanel stkWWDG_HALTSL;
        internal ComboBox cbWDG_HALTSL;
        internal StackPanel stkWWDG_HWsl;
        internal ComboBox cbWWDG_HWsl;
        internal StackPanel stkNo_IWDG_IN_HALTsl;
        internal ComboBox cbNo_IWDG_IN_HALTsl;
        internal StackPanel stkIWDG_HWsl;
        internal ComboBox cbIWGC_HWsl;
        internal GroupBox gbotp48l;
        internal StackPanel stkLES_STB;
        internal ComboBox cbLES_STB;
        internal StackPanel stkHES_STB;
        internal ComboBox cbHES_STB;
        internal GroupBox gbotp58l;
        internal StackPanel stkBOR_TH3;
        internal ComboBox cbBOR_TH3;
        internal StackPanel stkBOR_TH2;
        internal ComboBox cbBOR_TH2;
        internal StackPanel stkBOR_TH1;
        /// <summary>
        /// This field is a ComboBox even though its prefix matches the TextBox fields. Code must
        /// treat it by its declared type.
        /// </summary>
        internal ComboBox txtBOR_TH1;
        internal StackPanel stkBOR_ON;
        internal ComboBox cbBOR_ON;
        internal GroupBox gbotp68l;
        internal StackPanel stkBLCHECK1;
        internal ComboBox cbBLCHECK1;
        internal StackPanel stkBLCHECK2;
        internal ComboBox cbBLCHECK2;
        /// <summary>
        /// The STM8AF page repeats the STM8S layout with the suffix "_STM8AF". It also adds TMU
        /// rows and the text boxes for keys 1 to 9 and the max key.
        /// </summary>
        internal TabItem tbitmOByte_STM8AF;
        internal CheckBox chkoptbox_STM8AF;
        internal Border bdrmain_STM8AF;
        internal TextBlock txtOpt_STM8AF;
        internal Grid scrolloptgrid_STM8AF;
        internal StackPanel stkRop_STM8AF;
        internal ComboBox cmbRop_STM8AF;
        internal StackPanel stkUBC_STM8AF;
        internal TextBox txtUbc_STM8AF;
        internal GroupBox gbAltFunRem_STM8AF;
        internal StackPanel stkAFR7_STM8AF;
        internal ComboBox cbAFR7_STM8AF;
        internal StackPanel stkAFR6_STM8AF;
        internal ComboBox cbAFR6_STM8AF;
        internal StackPanel stkAFR5_STM8AF;
        internal ComboBox cbAFR5_STM8AF;
        internal StackPanel stkAFR4_STM8AF;
        internal ComboBox cbAFR4_STM8AF;
        internal StackPanel stkAFR3_STM8AF;
        internal ComboBox cbAFR3_STM8AF;
        internal StackPanel stkAFR2_STM8AF;
        internal ComboBox cbAFR2_STM8AF;
        internal StackPanel stkAFR1_STM8AF;
        internal TextBlock txb_afr1;
        internal ComboBox cbAFR1_STM8AF;
        internal StackPanel stkAFR0_STM8AF;
        internal TextBlock txb_afr0;
        internal ComboBox cbAFR0_STM8AF;
        internal GroupBox gbOPt3_STM8AF;
        internal StackPanel stkHSITRIM_STM8AF;
        internal ComboBox cbHSITRIM_STM8AF;
        internal StackPanel stkLSI_EN_STM8AF;
        internal ComboBox cbLSI_EN_STM8AF;
        internal StackPanel stkIWDG_HW_STM8AF;
        internal ComboBox cbIWGC_HW_STM8AF;
        internal StackPanel stkWWDG_HW_STM8AF;
        internal ComboBox cbWWDG_HW_STM8AF;
        internal StackPanel stkWWDG_HALT_STM8AF;
        internal ComboBox cbWWDG_HALT_STM8AF;
        internal StackPanel stkEXCLK_STM8AF;
        internal ComboBox cbEXCLK_STM8AF;
        internal StackPanel stkCKAWUSEL_STM8AF;
        internal ComboBox cbCKAWUSEL_STM8AF;
        internal StackPanel stkPRSC_STM8AF;
        internal ComboBox cbPRSC_STM8AF;
        internal StackPanel stkHSECNT_STM8AF;
        internal ComboBox cbHSECNT_STM8AF;
        internal StackPanel stkTMU_STM8AF;
        internal ComboBox cbTMU_STM8AF;
        internal StackPanel stkWait_STM8AF;
        internal ComboBox cbWAIT_S_STM8AF;
        internal StackPanel stkReserved_STM8AF;
        internal TextBox txtReserved_STM8AF;
        internal StackPanel stkTMU_KEY_1_STM8AF;
        internal TextBox txtTMU_KEY_1_STM8AF;
        internal StackPanel stkTMU_KEY_2_STM8AF;
        internal TextBox txtTMU_KEY_2_STM8AF;
        internal StackPanel stkTMU_KEY_3_STM8AF;
        internal TextBox txtTMU_KEY_3_STM8AF;
        internal StackPanel stkTMU_KEY_4_STM8AF;
        internal TextBox txtTMU_KEY_4_STM8AF;
        internal StackPanel stkTMU_KEY_5_STM8AF;
        internal TextBox txtTMU_KEY_5_STM8AF;
        internal StackPanel stkTMU_KEY_6_STM8AF;
        internal TextBox txtTMU_KEY_6_STM8AF;
        internal StackPanel stkTMU_KEY_7_STM8AF;
        internal TextBox txtTMU_KEY_7_STM8AF;
        internal StackPanel stkTMU_KEY_8_STM8AF;
        internal TextBox txtTMU_KEY_8_STM8AF;
        internal StackPanel stkTMU_KEY_9_STM8AF;
        internal TextBox txtTMU_KEY_9_STM8AF;
        internal StackPanel stkTMU_MAXKEY_STM8AF;
        internal TextBox txtTMU_MAXKEY_STM8AF;
        internal StackPanel stkBOOTLE_STM8AF;
        internal ComboBox cbBOOTLE_STM8AF;
        /// <summary>
        /// The STM32F4 page. Its nWRP combo boxes run from 23 down to 0. Some panel names use a "_"
        /// form, such as stnnWRP_14, while others do not.
        /// </summary>
        internal TabItem tbitmOByte_STM32F4;
        internal CheckBox chkoptbox_STM32F4;
        internal Border bdrmain_STM32F4;
        internal TextBlock txtOpt_STM32F4;
        internal Grid scrolloptgrid_STM32;
        internal GroupBox gbROP;
        internal StackPanel stRDP;
        internal ComboBox cbRDP_STM32F4;
        internal GroupBox gbPWPBC0;
        internal StackPanel stPWPCB1;
        /// <summary>
        /// The panel names here (stPWPCB1, stDB1M) differ from the names of the combo boxes they
        /// contain.
        /// </summary>
        internal ComboBox cbSPRMOD_STM32F4;
        internal StackPanel stDB1M;
        internal ComboBox cbSDB1M_STM32F4;
        internal StackPanel stnnWRP23;
        internal ComboBox cbnWRP23_STM32F4;
        internal StackPanel stnnWRP22;
        internal ComboBox cbnWRP22_STM32F4;
        internal StackPanel stnnWRP21;
        internal ComboBox cbnWRP21_STM32F4;
        internal StackPanel stnnWRP20;
        internal ComboBox cbnWRP20_STM32F4;
        internal StackPanel stnnWRP19;
        internal ComboBox cbnWRP19_STM32F4;
        internal StackPanel stnnWRP18;
        internal ComboBox cbnWRP18_STM32F4;
        internal StackPanel stnnWRP17;
        internal ComboBox cbnWRP17_STM32F4;
        internal StackPanel stnnWRP16;
        internal ComboBox cbnWRP16_STM32F4;
        internal StackPanel stnnWRP15;
        internal ComboBox cbnWRP15_STM32F4;
        internal StackPanel stnnWRP_14;
        internal ComboBox cbnWRP_14_STM32F4;
        internal StackPanel stnnWRP_13;
        internal ComboBox cbnWRP_13_STM32F4;
        internal StackPanel stnnWRP_12;
        internal ComboBox cbnWRP_12_STM32F4;
        internal StackPanel stnWRP14;
        internal ComboBox cbnWRP14_STM32F4;
        internal StackPanel stnWRP13;
        internal ComboBox cbnWRP13_STM32F4;
        internal StackPanel stnnWRP12;
        internal ComboBox cbnWRP12_STM32F4;
        internal StackPanel stnnWRP11;
        internal ComboBox cbnWRP11_STM32F4;
        internal StackPanel stnnWRP10;
        internal ComboBox cbnWRP10_STM32F4;
        internal StackPanel stnnWRP9;
        internal ComboBox cbnWRP9_STM32F4;
        internal StackPanel stnnWRP8;
        internal ComboBox cbnWRP8_STM32F4;
        internal StackPanel stnnWRP7;
        internal ComboBox cbnWRP7_STM32F4;
        internal StackPanel stnnWRP6;
        internal ComboBox cbnWRP6_STM32F4;
        internal StackPanel stnnWRP5;
        internal ComboBox cbnWRP5_STM32F4;
        internal StackPanel stnnWRP4;
        internal ComboBox cbnWRP4_STM32F4;
        internal StackPanel stnnWRP3;
        internal ComboBox cbnWRP3_STM32F4;
        internal StackPanel stnnWRP2;
        internal ComboBox cbnWRP2_STM32F4;
        internal StackPanel stnnWRP1;
        internal ComboBox cbnWRP1_STM32F4;
        internal StackPanel stnnWRP0;
        internal ComboBox cbnWRP0_STM32F4;
        internal StackPanel stBFB2;
        internal ComboBox cbBFB2_STM32F4;
        internal StackPanel stBFB21;
        internal TextBlock txbBFB2;
        internal GroupBox gbUC;
        internal StackPanel stnRST_STDBY;
        internal ComboBox cbnRST_STDBY_STM32F4;
        internal StackPanel stnRST_STOP;
        internal ComboBox cbnRST_STOP_STM32F4;
        internal StackPanel stWDG_SW;
        internal ComboBox cbWDG_SW_STM32F4;
        internal GroupBox gbBRL;
        internal StackPanel stBOR_LEV;
        internal ComboBox cbBOR_LEV_STM32F4;
        /// <summary>
        /// The STM32G0 page. For each PCROP, WRP and SEC_SIZE row, both the "cb" and the "txt"
        /// fields are TextBox. Each row also has a TextBlock ending in "_msg".
        /// </summary>
        internal TabItem tbitmOByte_STM32G0;
        internal CheckBox chkoptbox_STM32G0;
        internal Border bdrmain_STM32G0;
        internal TextBlock txtOpt_STM32G0;
        internal Grid scrolloptgrid_STM32G0;
        internal GroupBox gbReadOp;
        internal StackPanel stRDPG0;
        internal ComboBox cbRDP_STM32G0;
        internal GroupBox gbUserConfig;
        internal StackPanel stIRHEN;
        internal ComboBox cbIRHEN_STM32G0;
        internal StackPanel stNRST_MODE;
        internal ComboBox cbNRST_MODE_STM32G0;
        internal StackPanel stnBOOT0;
        internal ComboBox cbnBOOT0_STM32G0;
        internal StackPanel stnBOOT1;
        internal ComboBox cbnBOOT1_STM32G0;
        internal StackPanel stnBOOT_SEL;
        internal ComboBox cbnBOOT_SEL_STM32G0;
        internal StackPanel stRAM_PARITY_CHECK;
        internal ComboBox cbRAM_PARITY_CHECK_STM32G0;
        internal StackPanel stDUAL_BANK;
        internal ComboBox cbDUAL_BANK_STM32G0;
        internal StackPanel stSWAP_BANK;
        internal ComboBox cbSWAP_BANK_STM32G0;
        internal StackPanel stWWDG_SW;
        internal ComboBox cbWWDG_SW_STM32G0;
        internal StackPanel stIWDG_STDBY;
        internal ComboBox cbIWDG_STDBY_STM32G0;
        internal StackPanel stIWDG_STOP;
        internal ComboBox cbIWDG_STOP_STM32G0;
        internal StackPanel stIDWG_SW;
        internal ComboBox cbIDWG_SW_STM32G0;
        internal StackPanel stnRSTS_SHDW;
        internal ComboBox cbnRSTS_SHDW_STM32G0;
        internal StackPanel stnRST_STDBYG0;
        internal ComboBox cbnRST_STDBY_STM32G0;
        internal StackPanel stnRST_STOPG0;
        internal ComboBox cbnRST_STOP_STM32G0;
        internal GroupBox gbBOR;
        internal StackPanel stBORR_LEV;
        internal ComboBox cbBORR_LEV_STM32G0;
        internal StackPanel stBORF_LEV;
        internal ComboBox cbBORF_LEV_STM32G0;
        internal StackPanel stBOR_EN;
        internal ComboBox cbBOR_EN_STM32G0;
        internal GroupBox gbblockG;
        internal GroupBox gbblockJ;
        internal StackPanel stPCROP_RDP;
        internal ComboBox cbPCROP_RDP_STM32G0;
        /// <summary>
        /// Each PCROP and WRP area is described by a STRT row and an END row, and the two are kept
        /// as separate controls.
        /// </summary>
        internal StackPanel stPCROP1A_STRT;
        internal TextBox cbPCROP1A_STRT_STM32G0;
        internal TextBox txtPCROP1A_STRT_STM32G0;
        internal TextBlock PCROP1A_STRT_msg;
        internal StackPanel stPCROP1A_END;
        internal TextBox cbPCROP1A_END_STM32G0;
        internal TextBox txtPCROP1A_END_STM32G0;
        internal TextBlock PCROP1A_END_msg;
        internal StackPanel stPCROP1B_STRT;
        internal TextBox cbPCROP1B_STRT_STM32G0;
        internal TextBox txtPCROP1B_STRT_STM32G0;
        internal TextBlock PCROP1B_STRT_msg;
        internal StackPanel stPCROP1B_END;
        internal TextBox cbPCROP1B_END_STM32G0;
        internal TextBox txtPCROP1B_END_STM32G0;
        internal TextBlock PCROP1B_END_msg;
        internal StackPanel stPCROP2A_STRT;
        internal TextBox cbPCROP2A_STRT_STM32G0;
        internal TextBox txtPCROP2A_STRT_STM32G0;
        internal TextBlock PCROP2A_STRT_msg;
        internal StackPanel stPCROP2A_END;
        internal TextBox cbPCROP2A_END_STM32G0;
        internal TextBox txtPCROP2A_END_STM32G0;
        internal TextBlock PCROP2A_END_msg;
        internal StackPanel stPCROP2B_STRT;
        internal TextBox cbPCROP2B_STRT_STM32G0;
        internal TextBox txtPCROP2B_STRT_STM32G0;
        internal TextBlock PCROP2B_STRT_msg;
        internal StackPanel stPCROP2B_END;
        internal TextBox cbPCROP2B_END_STM32G0;
        internal TextBox txtPCROP2B_END_STM32G0;
        internal TextBlock PCROP2B_END_msg;
        internal GroupBox gbblockM;
        internal StackPanel stWRP1A_STRT;
        internal TextBox cbWRP1A_STRT_STM32G0;
        internal TextBox txtWRP1A_STRT_STM32G0;
        internal TextBlock WRP1A_STRT_msg;
        internal StackPanel stWRP1A_END;
        internal TextBox cbWRP1A_END_STM32G0;
        internal TextBox txtWRP1A_END_STM32G0;
        internal TextBlock WRP1A_END_msg;
        internal StackPanel stWRP1B_STRT;
        internal TextBox cbWRP1B_STRT_STM32G0;
        internal TextBox txtWRP1B_STRT_STM32G0;
        internal TextBlock WRP1B_STRT_msg;
        internal StackPanel stWRP1B_END;
        internal TextBox cbWRP1B_END_STM32G0;
        internal TextBox txtWRP1B_END_STM32G0;
        internal TextBlock WRP1B_END_msg;
        internal StackPanel stWRP2A_STRT;
        internal TextBox cbWRP2A_STRT_STM32G0;
        internal TextBox txtWRP2A_STRT_STM32G0;
        internal TextBlock WRP2A_STRT_msg;
        internal StackPanel stWRP2A_END;
        internal TextBox cbWRP2A_END_STM32G0;
        internal TextBox txtWRP2A_END_STM32G0;
        internal TextBlock WRP2A_END_msg;
        internal StackPanel stWRP2B_STRT;
        internal TextBox cbWRP2B_STRT_STM32G0;
        internal TextBox txtWRP2B_STRT_STM32G0;
        internal TextBlock WRP2B_STRT_msg;
        internal StackPanel stWRP2B_END;
        internal TextBox cbWRP2B_END_STM32G0;
        internal TextBox txtWRP2B_END_STM32G0;
        internal TextBlock WRP2B_END_msg;
        internal GroupBox gbblockP;
        internal GroupBox gbblockS;
        internal GroupBox gbblockV;
        internal GroupBox gbblockY;
        internal StackPanel stSEC_SIZE2;
        internal TextBox cbSEC_SIZE2_STM32G0;
        internal TextBox txtSEC_SIZE2_STM32G0;
        internal TextBlock SEC_SIZE2_msg;
        internal StackPanel stBOOT_LOCK;
        internal ComboBox cbBOOT_LOCK_STM32G0;
        internal StackPanel stSEC_SIZE;
        internal TextBox cbSEC_SIZE_STM32G0;
        internal TextBox txtSEC_SIZE_STM32G0;
        internal TextBlock SEC_SIZE_msg;
        /// <summary>
        /// The STM32L4 page uses the same cb/txt/msg triple as STM32G0, with an "L4" suffix on the
        /// panel and message names.
        /// </summary>
        internal TabItem tbitmOByte_STM32L4;
        internal CheckBox chkoptbox_STM32L4;
        internal Border bdrmain_STM32L4;
        internal TextBlock txtOpt_STM32L4;
        internal Grid scrolloptgrid_STM32L4;
        internal GroupBox gbReadOpL4;
        internal StackPanel stRDPL4;
        internal ComboBox cbRDP_STM32L4;
        internal GroupBox gbUserConfigL4;
        internal StackPanel stnBOOT0L4;
        internal ComboBox cbnBOOT0_STM32L4;
        internal StackPanel stnSWBOOT0L4;
        internal ComboBox cbnSWBOOT0_STM32L4;
        internal StackPanel stSRAM2_RSTL4;
        internal ComboBox cbSRAM2_RST_STM32L4;
        internal StackPanel stSRAM2_PEL4;
        internal ComboBox cbSRAM2_PE_STM32L4;
        internal StackPanel stnBOOT1L4;
        internal ComboBox cbnBOOT1_STM32L4;
        internal StackPanel stDUAL_BANKL4;
        internal ComboBox cbDUAL_BANK_STM32L4;
        internal StackPanel stBFB2L4;
        internal ComboBox cbBFB2_STM32L4;
        internal StackPanel stWWDG_SWL4;
        internal ComboBox cbWWDG_SW_STM32L4;
        internal StackPanel stIWDG_STDBYL4;
        internal ComboBox cbIWDG_STDBY_STM32L4;
        internal StackPanel stIWDG_STOPL4;
        internal ComboBox cbIWDG_STOP_STM32L4;
        internal StackPanel stIDWG_SWL4;
        internal ComboBox cbIDWG_SW_STM32L4;
        internal StackPanel stnRSTS_SHDWL4;
        internal ComboBox cbnRSTS_SHDW_STM32L4;
        internal StackPanel stnRST_STDBYL4;
        internal ComboBox cbnRST_STDBY_STM32L4;
        internal StackPanel stnRST_STOPL4;
        internal ComboBox cbnRST_STOP_STM32L4;
        internal GroupBox gbBORL4;
        /// <summary>
        /// This panel carries an "L2" suffix while the combo box inside it uses STM32L4.
        /// </summary>
        internal StackPanel stBORR_LEVL2;
        internal ComboBox cbBORR_LEV_STM32L4;
        internal GroupBox gbPCROP1L4;
        internal StackPanel stPCROP_RDPL4;
        internal ComboBox cbPCROP_RDP_STM32L4;
        internal StackPanel stPCROP1_STRTL4;
        internal TextBox cbPCROP1_STRT_STM32L4;
        internal TextBox txtPCROP1_STRT_STM32L4;
        internal TextBlock PCROP1_STRT_msgL4;
        internal StackPanel stPCROP1_ENDL4;
        internal TextBox cbPCROP1_END_STM32L4;
        internal TextBox txtPCROP1_END_STM32L4;
        internal TextBlock PCROP1_END_msgL4;
        internal GroupBox gbPCROP2L4;
        internal StackPanel stPCROP2_STRTL4;
        internal TextBox cbPCROP2_STRT_STM32L4;
        internal TextBox txtPCROP2_STRT_STM32L4;
        internal TextBlock PCROP2_STRT_msgL4;
        internal StackPanel stPCROP2_ENDL4;
        internal TextBox cbPCROP2_END_STM32L4;
        internal TextBox txtPCROP2_END_STM32L4;
        internal TextBlock PCROP2_END_msgL4;
        internal GroupBox gbWrite1L4;
        /// <summary>
        /// In the WRP groups on this page, the END row is declared before the STRT row.
        /// </summary>
        internal StackPanel stWRP1A_ENDL4;
        internal TextBox cbWRP1A_END_STM32L4;
        internal TextBox txtWRP1A_END_STM32L4;
        internal TextBlock WRP1A_END_msgL4;
        internal StackPanel stWRP1A_STRTL4;
        internal TextBox cbWRP1A_STRT_STM32L4;
        internal TextBox txtWRP1A_STRT_STM32L4;
        internal TextBlock WRP1A_STRT_msgL4;
        internal StackPanel stWRP1B_ENDL4;
        internal TextBox cbWRP1B_END_STM32L4;
        internal TextBox txtWRP1B_END_STM32L4;
        internal TextBlock WRP1B_END_msgL4;
        internal StackPanel stWRP1B_STRTL4;
        internal TextBox cbWRP1B_STRT_STM32L4;
        internal TextBox txtWRP1B_STRT_STM32L4;
        internal TextBlock WRP1B_STRT_msgL4;
        internal GroupBox gbWrite2L4;
        internal StackPanel stWRP2A_ENDL4;
        internal TextBox cbWRP2A_END_STM32L4;
        internal TextBox txtWRP2A_END_STM32L4;
        internal TextBlock WRP2A_END_msgL4;
        internal StackPanel stWRP2A_STRTL4;
        internal TextBox cbWRP2A_STRT_STM32L4;
        internal TextBox txtWRP2A_STRT_STM32L4;
        internal TextBlock WRP2A_STRT_msgL4;
        internal StackPanel stWRP2B_ENDL4;
        internal TextBox cbWRP2B_END_STM32L4;
        internal TextBox txtWRP2B_END_STM32L4;
        internal TextBlock WRP2B_END_msgL4;
        internal StackPanel stWRP2B_STRTL4;
        internal TextBox cbWRP2B_STRT_STM32L4;
        internal TextBox txtWRP2B_STRT_STM32L4;
        internal TextBlock WRP2B_STRT_msgL4;
        /// <summary>
        /// The STM32F1 page. Its panel names mix "st" and "stn" prefixes across the WRP rows, while
        /// every combo box uses cbWRPn_STM32F1.
        /// </summary>
        internal TabItem tbitmOByte_STM32F1;
        internal CheckBox chkoptbox_STM32F1;
        internal Border bdrmain_STM32F1;
        internal TextBlock txtOpt_STM32F1;
        internal Grid scrolloptgrid_STM32F1;
        internal GroupBox gbUserConfigF1;
        internal StackPanel stnUSERF1;
        internal ComboBox cbnUSER_STM32F1;
        internal StackPanel stnBFB2F1;
        internal ComboBox cbnBFB2_STM32F1;
        internal StackPanel stnRST_STDBYF1;
        internal ComboBox cbnRST_STDBY_STM32F1;
        internal StackPanel stnRST_STOPF1;
        internal ComboBox cbnRST_STOP_STM32F1;
        internal StackPanel stWWDG_SWF1;
        internal ComboBox cbnWWDG_SW_STM32F1;
        /// <summary>
        /// The Data1 and Data0 rows each have a ComboBox row for nData and a TextBox row for the
        /// data value itself.
        /// </summary>
        internal StackPanel stnData1F1;
        internal ComboBox cbnData1_STM32F1;
        internal StackPanel stData1F1;
        internal TextBox txtData1_STM32F1;
        internal StackPanel stnData0F1;
        internal ComboBox cbnData0_STM32F1;
        internal StackPanel stData0F1;
        internal TextBox txtData0_STM32F1;
        internal GroupBox gbReadOpF1;
        /// <summary>
        /// The read-protection group has separate rows for nRDP and RDP.
        /// </summary>
        internal StackPanel stnRDPF1;
        internal ComboBox cbnRDP_STM32F1;
        internal StackPanel stRDPF1;
        internal ComboBox cbRDP_STM32F1;
        internal GroupBox gbWriteF1;
        internal StackPanel stWRP31F1;
        internal ComboBox cbWRP31_STM32F1;
        internal StackPanel stnWRP30F1;
        internal ComboBox cbWRP30_STM32F1;
        internal StackPanel stWRP29F1;
        internal ComboBox cbWRP29_STM32F1;
        internal StackPanel stnWRP28F1;
        internal ComboBox cbWRP28_STM32F1;
        internal StackPanel stWRP27F1;
        internal ComboBox cbWRP27_STM32F1;
        internal StackPanel stnWRP26F1;
        internal ComboBox cbWRP26_STM32F1;
        internal StackPanel stWRP25F1;
        internal ComboBox cbWRP25_STM32F1;
        internal StackPanel stnWRP24F1;
        internal ComboBox cbWRP24_STM32F1;
        internal StackPanel stWRP23F1;
        internal ComboBox cbWRP23_STM32F1;
        internal StackPanel stnWRP22F1;
        internal ComboBox cbWRP22_STM32F1;
        internal StackPanel stWRP21F1;
        internal ComboBox cbWRP21_STM32F1;
        internal StackPanel stnWRP20F1;
        internal ComboBox cbWRP20_STM32F1;
        internal StackPanel stWRP19F1;
        internal ComboBox cbWRP19_STM32F1;
        internal StackPanel stnWRP18F1;
        internal ComboBox cbWRP18_STM32F1;
        internal StackPanel stWRP17F1;
        internal ComboBox cbWRP17_STM32F1;
        internal StackPanel stnWRP16F1;
        internal ComboBox cbWRP16_STM32F1;
        internal StackPanel stWRP15F1;
        internal ComboBox cbWRP15_STM32F1;
        internal StackPanel stWRP14F1;
        internal ComboBox cbWRP14_STM32F1;
        internal StackPanel stWRP13F1;
        internal ComboBox cbWRP13_STM32F1;
        internal StackPanel stWRP12F1;
        internal ComboBox cbWRP12_STM32F1;
        internal StackPanel stWRP11F1;
        internal ComboBox cbWRP11_STM32F1;
        internal StackPanel stWRP10F1;
        internal ComboBox cbWRP10_STM32F1;
        internal StackPanel stWRP9F1;
        internal ComboBox cbWRP9_STM32F1;
        internal StackPanel stWRP8F1;
        internal ComboBox cbWRP8_STM32F1;
        internal StackPanel stWRP7F1;
        internal ComboBox cbWRP7_STM32F1;
        internal StackPanel stWRP6F1;
        internal ComboBox cbWRP6_STM32F1;
        internal StackPanel stWRP5F1;
        internal ComboBox cbWRP5_STM32F1;
        internal StackPanel stWRP4F1;
        internal ComboBox cbWRP4_STM32F1;
        internal StackPanel stWRP3F1;
        internal ComboBox cbWRP3_STM32F1;
        internal StackPanel stWRP2F1;
        internal ComboBox cbWRP2_STM32F1;
        internal StackPanel stWRP1F1;
        internal ComboBox cbWRP1_STM32F1;
        internal StackPanel stWRP0F1;
        internal ComboBox cbWRP0_STM32F1;
        /// <summary>
        /// The session log area. outputBox is a RichTextBox, so log lines can carry formatting.
        /// </summary>
        internal Grid grdlog;
        internal GroupBox gblogst;
        internal RichTextBox outputBox;
        internal Border grdBlockNo;
        internal TextBlock txbblockno;
        /// <summary>
        /// Device and status panel. The Image fields show state per feature, and the TextBlock
        /// fields beside them show the values.
        /// </summary>
        internal TextBlock txtMCU;
        internal TextBlock txtpName;
        internal GroupBox gbbtloder;
        internal TextBlock txtblversion;
        internal GroupBox grdVerifyDevice;
        internal Image imgVD;
        internal GroupBox grdComunication;
        internal TextBlock txbComTyp;
        internal TextBlock txbComSiz;
        internal TextBlock txbPM;
        internal Image imgLP;
        internal TextBlock txbCLimit;
        internal Image imgPS;
        internal TextBlock txbSFP;
        internal TextBlock txDBP;
        internal TextBlock txbDAP;
        internal Image imgPFM;
        internal StackPanel stpoeeprom;
        internal Image imgPEERM;
        internal Image imgPOB;
        internal StackPanel stotp;
        internal Image imgPOTB;
        internal StackPanel spBDp;
        internal Image imgPCEAP;
        internal StackPanel st_BDAP;
        internal TextBlock txbPCEAP;
        internal Image imgPVAP;
        internal Image imgPRBP;
        internal StackPanel stkUBP;
        internal Image imgUBP;
        internal Image imgRSAP;
        /// <summary>
        /// The grid for manufacturing and encryption status.
        /// </summary>
        internal Grid grdEncriptionnMfg;
        internal Image imgMFG;
        internal TextBlock txbMfgS;
        internal TextBlock txbMfgA;
        internal Image imgEncrp;
        internal TextBlock txbEnrkS;
        internal TextBlock txbnoEK;
        internal TextBlock txbEnrAdr;
        /// <summary>
        /// The grid for serial-number programming status.
        /// </summary>
        internal Grid grdSerialNoProgram;
        internal Image imgSNP;
        internal TextBlock txbMA;
        internal TextBlock txbIB;
        internal TextBlock txbSNB;
    }
}
