/*
 * Builds the grid of stored configurations from Config_Model.Read_Config_Buff and handles the
 * per-row Select and Remove actions. For each buffer entry, Fill_Grid calls ConfigurationCMD, then
 * copies fields from the static Tmp_Config_Model into a RecordInfo row. Rows are added in buffer
 * order, one per entry, so a row's index in PersonsInfo is used as its buffer index. Both commands
 * depend on this: they find the row's index, store it in FlashBuffer.Selected_Index, and re-read
 * that buffer entry before acting. DelegateCommand adapts the handlers to ICommand, and State
 * holds shared integer state codes.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Data.SQLite;

using IOFlasher.Common;

namespace IOFlasher
{
    /// <summary>
    /// Interaction logic for datagridview.xaml
    /// </summary>
    public partial class DataGridView : UserControl
    {
        public DataGridView()
        {
            InitializeComponent();
            // The view model fills its rows in its constructor, so the grid shows what
            // Read_Config_Buff holds when this control is created.
            this.DataContext = new DataGridViewModel();

        }
    }

    public class DataGridViewModel : ViewModelBase
    {

        #region "Data"

        ObservableCollection<RecordInfo> infos;
        /// <summary>
        /// Replacing the whole collection raises a change notification so bindings attach to the
        /// new collection; adding rows is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<RecordInfo> PersonsInfo
        {
            get
            {
                return infos;
            }
            set
            {
                infos = value;
                OnPropertyChanged("PersonsInfo");
            }
        }

        public DataGridViewModel()
        {
            PersonsInfo = new ObservableCollection<RecordInfo>();
            Fill_Grid();
        }

        /// <summary>
        /// Rows are only appended, never cleared, so calling this again on a filled view model adds
        /// a second set of rows after the first.
        /// </summary>
        public void Fill_Grid()
        {
            // Wrapping the entry in a one-item list and flattening it with Cast and SelectMany
            // yields a new byte[] with the entry's bytes; an entry that isn't a byte[] throws
            // here.
            ArrayList tmp_byte = new ArrayList();
            string img_url = "";
            int buff_row_Count = 0;
            foreach (var _current_row in Config_Model.Read_Config_Buff)
            {
                buff_row_Count += 1;
                tmp_byte.Clear();
                tmp_byte.Add(_current_row);
                byte[] row_info_arr = tmp_byte.Cast<byte[]>().SelectMany(a => a).ToArray();
                // Every Tmp_Config_Model field below is read after this call for the current
                // entry, so each row shows whatever this call left there.
                ConfigurationCMD.Tamp_Data_Update_from_project_STM32_Byte(row_info_arr);
                // Three leading bytes of 32 mark an empty slot: the row keeps its block name but
                // shows "Null" text and a disabled button. An entry shorter than three bytes
                // throws IndexOutOfRangeException here.
                if (row_info_arr[0] == 32 & row_info_arr[1] == 32 & row_info_arr[2] == 32)
                {
                    PersonsInfo.Add(new RecordInfo
                    {
                        BlockName = Tmp_Config_Model.SAVEBLOCKNUMBER,
                        Company = "Null",
                        ProjectName = "Null",
                        ProjectVersion = "Null",
                        DateTime = "Null",
                        McuPartNo = "Null",
                        Password = "Null",
                        btnEnabled = false
                    });
                }
                else
                {
                    // Status "0" and "255" add an enabled row; any other status adds a disabled row,
                    // so grid positions keep matching buffer positions.
                    if (Tmp_Config_Model.Proj_PASSWORD_STATUS == "0")
                    {
                        img_url = clsCommon.AppPath("unlock-48.png");
                        PersonsInfo.Add(new RecordInfo
                        {
                            BlockName = Tmp_Config_Model.SAVEBLOCKNUMBER,
                            Company = Tmp_Config_Model.Proj_Company,
                            ProjectName = Tmp_Config_Model.Proj_NAME,
                            ProjectVersion = Tmp_Config_Model.Proj_VERSION,
                            DateTime = Tmp_Config_Model.Proj_Create_Date,
                            McuPartNo = Tmp_Config_Model.G_DEVICE_PART_NO,
                            PictureFilePath = new System.Uri(img_url),
                            PictureTooltip = "This is not password protected.",
                            btnEnabled = true
                        });
                    }
                    else if (Tmp_Config_Model.Proj_PASSWORD_STATUS == "255")
                    {
                        img_url = clsCommon.AppPath("lock-48.png");
                        PersonsInfo.Add(new RecordInfo
                        {
                            BlockName = Tmp_Config_Model.SAVEBLOCKNUMBER,
                            Company = Tmp_Config_Model.Proj_Company,
                            ProjectName = Tmp_Config_Model.Proj_NAME,
                            ProjectVersion = Tmp_Config_Model.Proj_VERSION,
                            DateTime = Tmp_Config_Model.Proj_Create_Date,
                            McuPartNo = Tmp_Config_Model.G_DEVICE_PART_NO,
                            PictureFilePath = new System.Uri(img_url),
                            PictureTooltip = "This is password protected.",
                            btnEnabled = true
                        });
                    }
                    else
                    {
                        PersonsInfo.Add(new RecordInfo
                        {
                            BlockName = Tmp_Config_Model.SAVEBLOCKNUMBER,
                            Company = Tmp_Config_Model.Proj_Company,
                            ProjectName = Tmp_Config_Model.Proj_NAME,
                            ProjectVersion = Tmp_Config_Model.Proj_VERSION,
                            DateTime = Tmp_Config_Model.Proj_Create_Date,
                            McuPartNo = Tmp_Config_Model.G_DEVICE_PART_NO,
                            btnEnabled = false
                        });
                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// Each command is created on first access and cached, so bindings always receive the same
        /// instance.
        /// </summary>
        private ICommand _command1;
        #region "Commands"
        public ICommand RemoveCommand
        {
            get
            {
                if (_command1 == null)
                {
                    // Both commands share CanExecute, which always returns true, so their buttons
                    // are never disabled through the command.
                    _command1 = new DelegateCommand(CanExecute, Execute_Delete);
                }
                return _command1;
            }
        }

        private ICommand _command;
        public ICommand SelectCommand
        {
            get
            {
                if (_command == null)
                {
                    _command = new DelegateCommand(CanExecute, Execute_Select);
                }
                return _command;
            }
        }
        #endregion

        #region Command Handlers

        /// <summary>
        /// The row's index is taken as its buffer index, which holds because Fill_Grid adds exactly
        /// one row per entry, in order.
        /// </summary>
        private void Execute_Delete(object parameter)
        {
            // A parameter that is not a row in PersonsInfo gives -1. Selected_Index is still set
            // to it, and the range check then skips all work.
            int index = PersonsInfo.IndexOf(parameter as RecordInfo);
            FlashBuffer.Selected_Index = index;
            if (FlashBuffer.Selected_Index > -1 && FlashBuffer.Selected_Index < PersonsInfo.Count)
            {

                byte[] arr = (byte[])Config_Model.Read_Config_Buff[FlashBuffer.Selected_Index];
                // The entry is decoded first so that the password status tested next belongs to
                // the chosen entry.
                ConfigurationCMD.Tamp_Data_Update_from_project_STM32_Byte(arr);
                if (IOFlasher.Common.Tmp_Config_Model.Proj_PASSWORD_STATUS == "255")
                {
                    // password read section start
                    UI.password4read pswRead = new UI.password4read();
                    // ShowDialog blocks until the dialog closes; on this path this handler does
                    // not call Erase_Configuration_STM32 itself.
                    pswRead.ShowDialog();
                }
                else
                    ((MainWindow)Application.Current.MainWindow).Erase_Configuration_STM32((byte)FlashBuffer.Selected_Index, 8);
            }
        }

        private void Execute_Select(object parameter)
        {
            int index = PersonsInfo.IndexOf(parameter as RecordInfo);
            FlashBuffer.Selected_Index = index;
            if (FlashBuffer.Selected_Index > -1 && FlashBuffer.Selected_Index < PersonsInfo.Count)
            {
                byte[] arr = (byte[])Config_Model.Read_Config_Buff[FlashBuffer.Selected_Index];
                // Unlike Remove, this uses Data_Update_from_project_STM32_Byte, and datafatch is
                // called only after the entry has been passed to it.
                ConfigurationCMD.Data_Update_from_project_STM32_Byte(arr);

                ConfigurationCMD.datafatch();
            }
        }

        private bool CanExecute(object parameter)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// A static holder for one progress bar instance, shared by any code that reaches it
        /// through this class; nothing in this file assigns it.
        /// </summary>
        public static class G_Class
        {
            // progressbar usercontrol object and pointer added here
            public static UI.progressbar uc_pbar;
        }
    }

    public class ViewModelBase : INotifyPropertyChanged
    {
        #region ViewModelBase Members

        /// <summary>
        /// The null check covers the case with no subscribers. The name must match the property's
        /// name exactly, or bindings on that property are not refreshed.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged; 

        #endregion

    }

    /// <summary>
    /// One grid row. BlockName and the text properties raise a change notification on every set,
    /// even when the value is unchanged.
    /// </summary>
    public class RecordInfo : ViewModelBase
    {
        string _block_no = string.Empty;
        string _company_name = string.Empty;
        string _project_name = string.Empty;
        string _project_version = string.Empty;
        string _mcu_part_no = string.Empty;
        string _date_time = string.Empty;
        string _password = string.Empty;
        #region RecordInfo Members
        /// <summary>
        /// btnEnabled notifies only when its value actually changes, unlike the string properties
        /// below.
        /// </summary>
        private bool _btnEnabled;
        #endregion
        public RecordInfo()
        {
        }

        /// <summary>
        /// The picture path and tooltip are plain auto-properties that raise no notification;
        /// Fill_Grid sets them only in the initializer, before the row is added to the grid.
        /// </summary>
        public Uri PictureFilePath { get; set; }
        public string PictureTooltip { get; set; }
        public bool btnEnabled
        {
            get
            {
                return this._btnEnabled;
            }
            set
            {
                if (this._btnEnabled != value)
                {
                    this._btnEnabled = value;
                    this.OnPropertyChanged("btnEnabled");
                }
            }
        }
        public string BlockName
        {
            get
            {
                return _block_no;
            }
            set
            {
                _block_no = value;
                OnPropertyChanged("BlockName");
            }
        }


        public string Company
        {
            get
            {
                return _company_name;
            }
            set
            {
                _company_name = value;
                OnPropertyChanged("Company");
            }
        }

        public string DateTime
        {
            get
            {
                return _date_time;
            }
            set
            {
                _date_time = value;
                OnPropertyChanged("DateTime");
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        public string ProjectName
        {
            get
            {
                return _project_name;
            }
            set
            {
                _project_name = value;
                OnPropertyChanged("ProjectName");
            }
        }

        public string ProjectVersion
        {
            get
            {
                return _project_version;
            }
            set
            {
                _project_version = value;
                OnPropertyChanged("ProjectVersion");
            }
        }

        public string McuPartNo
        {
            get
            {
                return _mcu_part_no;
            }
            set
            {
                _mcu_part_no = value;
                OnPropertyChanged("McuPartNo");
            }
        }
    }

    public class DelegateCommand : ICommand
    {
        #region Data members

        private Predicate<object> canExecute;
        private Action<object> execute;

        #endregion

        #region Constructor

        /// <summary>
        /// Chaining to the parameterless constructor adds nothing; it only runs its empty body
        /// before the delegates are stored.
        /// </summary>
        public DelegateCommand(Predicate<object> _canexecute, Action<object> _execute)
            : this()
        {
            this.canExecute = _canexecute;
            this.execute = _execute;
        }

        /// <summary>
        /// This constructor leaves both delegates null. CanExecute then returns true, but Execute
        /// needs execute to be set.
        /// </summary>
        public DelegateCommand()
        {
        }
        #endregion

        #region ICommand Members

        /// <summary>
        /// Check command can able to execute/run
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            if (this.canExecute == null)
                return true;

            return this.canExecute(parameter);
        }

        /// <summary>
        /// Nothing in this class raises CanExecuteChanged, so bound controls keep the result of
        /// their first CanExecute query.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Execute the CommandExecutor
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            // The parameter is passed on unchanged, so the handlers receive the bound row object.
            execute(parameter);
        }
        #endregion
    }

    /// <summary>
    /// The constants are the codes 0 to 8 stored in the static properties below. Those properties
    /// start at 0, which is SEND_CONFIG_DATA, until some code assigns them.
    /// </summary>
    public class State
    {
        public const int SEND_CONFIG_DATA = 0;
        public const int SEND_FLASH_DATA = 1;
        public const int SEND_EEPROM_DATA = 2;
        public const int SEND_OPTION_BYTE_DATA = 3;
        public const int SEND_EXIT = 4;
        public const int RESTART_NEW_PROG = 5;
        public const int DEFAULT = 6;
        public const int SEND_PROTECT_CMD = 7;
        public const int NO_COMMAND = 8;
        public static int Current_State
        {
            get;
            set;
        }

        public static int Previous_State
        {
            get;
            set;
        }

        public static int Special_cmd_State
        {
            get;
            set;
        }

        public static int Special_prev_State
        {
            get;
            set;
        }

    }
}
