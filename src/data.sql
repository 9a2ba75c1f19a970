-- data.sql: the device database the program reads (data.db, beside the exe).
-- data.db is this script run into an empty database keyed with the password of the connection
-- string (nsCommon/clsDataConnection.cs); README.md tells how to make it again.
--
-- Every value is text, read with ToString(). Addresses and sizes are hex without 0x (parsed with
-- NumberStyles.HexNumber); flags are "255" on and "0" off; voltages are decimal volts.

-- Manufacturers (Manufacture.cs: select Name,DisplayFlag from Manufacturer).
CREATE TABLE Manufacturer (Name TEXT, DisplayFlag INTEGER);
INSERT INTO Manufacturer VALUES ('STMicroelectronics', 1);

-- Families: one column per manufacturer, named like Manufacturer.Name. STM8 names contain
-- "STM8"; an STM32 family is the first 7 characters of its part numbers and names its own table.
CREATE TABLE MCU_Family ("STMicroelectronics" TEXT);
INSERT INTO MCU_Family VALUES ('STM8S'), ('STM8L'), ('STM8AF'), ('STM32F1'), ('STM32F4'), ('STM32G0'), ('STM32L4');

-- STM8 parts (Form/wnconfig.xaml.cs cbPartNo_SelectionChanged). Address/Size = flash,
-- Address2/Size3 = data EEPROM, Address4 = option bytes, Size5 = the number of option-byte
-- records the option tab writes (hex), "STM8 Blocksize" = flash block in bytes (hex).
-- "Device Type" 4 to 7 marks a 3.6 V part (its default supply is then 3.3 V).
-- Part_id is also the Opt_id of the part's Option_Byte rows. The code gives some ids a meaning:
-- 19 = STM8L05x/15x (ROP AAh means off), 21/30/31 (STM8S) and 22/24/25 (STM8AF) = a two-bit AFR1.
CREATE TABLE STM8Controller (Name TEXT, Series TEXT, "Device Type" TEXT, "STM8 Blocksize" TEXT,
    Address TEXT, Size TEXT, Address2 TEXT, Size3 TEXT, Address4 TEXT, Size5 TEXT,
    Part_id TEXT, SVMIN TEXT, SVMAX TEXT, FlashBuffer TEXT);
INSERT INTO STM8Controller VALUES
    ('STM8S103F3', 'STM8S',  '1', '40', '8000', '2000', '4000', '280', '4800', 'B',  '3',  '3.0', '5.5', NULL),
    ('STM8S105K4', 'STM8S',  '1', '80', '8000', '4000', '4000', '400', '4800', '11', '14', '3.0', '5.5', NULL),
    ('STM8L051F3', 'STM8L',  '4', '40', '8000', '2000', '1000', '100', '4800', '8',  '19', '1.8', '3.6', NULL),
    ('STM8AF6266', 'STM8AF', '2', '80', '8000', '8000', '4000', '400', '4800', '1A', '26', '3.0', '5.5', NULL);

-- STM32 parts, one table per family (UI/wnconfignewv1.xaml.cs cbPartNo_SelectionChanged).
-- Device_Type picks the family's option-byte layout (SOLVONOR/*, BAL/Business/STM32F1.cs):
-- F1 61 = medium density, F4 21 = F405/407 (no SPRMOD), G0 31 = G07x/08x, L4 41 = dual bank.
-- Option_Byte_SAddress is where the family's first option record goes (F1: the option bytes;
-- F4: FLASH_OPTCR; G0, L4: FLASH_OPTR), Option_byte_size_bank1 the number of 4-byte records.
-- IOF_Used_* = the SRAM the programmer may use. Page0 = first page/sector in KB,
-- Num_of_Page = pages/sectors, Flash_Mass_Erase_Time = max mass erase time in ms.
-- VDD_Def must be one of the 0.1 V steps from Min_Prog_Volt to SVDD_Max.
-- No special registers or clock calibration are set (SRF*, Clock*, Clk*, Sprcial_SFR all 0).
CREATE TABLE STM32F1 (Name TEXT, Series TEXT, Device_Type TEXT,
    Flash_Mem_SAddress TEXT, Flash_Size TEXT, EEPROM_SAddress TEXT, EEPROM_Size TEXT,
    IOF_Used_Address TEXT, IOF_Used_Size TEXT, Option_Byte_SAddress TEXT, Option_byte_size_bank1 TEXT,
    Equal_Flash_Page_Size TEXT, Part_id TEXT, Min_Prog_Volt TEXT, SVDD_Min TEXT, SVDD_Max TEXT, VDD_Def TEXT,
    Num_of_Page TEXT, Flash_Mass_Erase_Time TEXT, Page0 TEXT,
    SRF0_Adrs TEXT, SRF1_Adrs TEXT, SRF2_Adrs TEXT, SRF3_Adrs TEXT, SRF4_Adrs TEXT, SRF5_Adrs TEXT, SRF6_Adrs TEXT,
    SRF0_Val TEXT, SRF1_Val TEXT, SRF2_Val TEXT, SRF3_Val TEXT, SRF4_Val TEXT, SRF5_Val TEXT, SRF6_Val TEXT,
    No_Of_Clock TEXT, Clock_1 TEXT, Clock_2 TEXT, Clock_3 TEXT, Clock_4 TEXT, Clock_5 TEXT,
    Clk1_Frequency TEXT, Clk2_Frequency TEXT, Clk3_Frequency TEXT, Clk4_Frequency TEXT,
    Clk_Value_Address TEXT, Sprcial_SFR TEXT);
CREATE TABLE STM32F4 AS SELECT * FROM STM32F1 WHERE 0;
CREATE TABLE STM32G0 AS SELECT * FROM STM32F1 WHERE 0;
CREATE TABLE STM32L4 AS SELECT * FROM STM32F1 WHERE 0;

--                     Name           Series     Type  Flash               EEPROM    SRAM                Options              Equal  Part_id  Volts                        Pages   Erase    Page0
INSERT INTO STM32F1 VALUES ('STM32F103C8', 'STM32F1', '61', '08000000', '10000',  '0', '0', '20000000', '5000',  '1FFFF800', '4', '255', '41', '2.0', '2.0',  '3.6', '3.3', '64',  '40',    '1',
    '0','0','0','0','0','0','0', '0','0','0','0','0','0','0', '0','0','0','0','0','0', '0','0','0','0', '0','0');
INSERT INTO STM32F4 VALUES ('STM32F407VG', 'STM32F4', '21', '08000000', '100000', '0', '0', '20000000', '20000', '40023C14', '1', '0',   '42', '1.8', '1.8',  '3.6', '3.3', '12',  '16000', '16',
    '0','0','0','0','0','0','0', '0','0','0','0','0','0','0', '0','0','0','0','0','0', '0','0','0','0', '0','0');
INSERT INTO STM32G0 VALUES ('STM32G071RB', 'STM32G0', '31', '08000000', '20000',  '0', '0', '20000000', '9000',  '40022020', '8', '255', '43', '1.7', '1.7',  '3.6', '3.3', '64',  '40',    '2',
    '0','0','0','0','0','0','0', '0','0','0','0','0','0','0', '0','0','0','0','0','0', '0','0','0','0', '0','0');
INSERT INTO STM32L4 VALUES ('STM32L476RG', 'STM32L4', '41', '08000000', '100000', '0', '0', '20000000', '18000', '40022020', '9', '255', '44', '1.8', '1.71', '3.6', '3.3', '512', '25',    '2',
    '0','0','0','0','0','0','0', '0','0','0','0','0','0','0', '0','0','0','0','0','0', '0','0','0','0', '0','0');

-- The configuration in use. Row 0 is loaded at start (MainWindow.2.xaml.cs loadConfigData); the
-- row with DEVICENAME '1' is looked up when a configuration is saved (ConfigurationBL.New_Config).
-- Opt_byte_string is the STM8 option-byte text (ROP UBC AFR OPT3 OPT4 OPT5, factory values).
CREATE TABLE ConfigSetting (DEVICENAME TEXT, MCU TEXT, DEVFEMLY TEXT, PARTNO TEXT,
    LOPE TEXT, LOPCL TEXT, SNE TEXT, SNMA TEXT, SNIB TEXT, SNSB TEXT,
    PSE TEXT, PSSP TEXT, PSDBP TEXT, PSDAP TEXT, POFM TEXT, POEM TEXT, POOB TEXT,
    PPCBP TEXT, PPVP TEXT, PPRBP TEXT, PPSAP TEXT, PMode TEXT,
    MCUTYPE TEXT, MCUDATABLOCK TEXT, MCUDEVICE TEXT,
    FLSADDRESS TEXT, FSIZE TEXT, EPROMADDRESS TEXT, EESIZE TEXT, OBADDRESS TEXT, OBSIZE TEXT,
    Def_Flash_Adrs TEXT, Def_EE_Adrs TEXT, Def_Otp_Adrs TEXT, Def_Flash_size TEXT, Def_EE_Size TEXT, Def_Otp_Size TEXT,
    Ram_SAdr TEXT, Ram_Size TEXT, P_NAME TEXT, P_VERSION TEXT, P_PASSWORD TEXT,
    P_DEVICE_ID TEXT, P_DEVICE_ADD TEXT, P_SAVE TEXT, Part_id TEXT,
    Flash_Byte TEXT, EEPROM_Byte TEXT, Pageno TEXT, YesNo TEXT, F_ID TEXT, E_ID TEXT, Opt_byte_string TEXT,
    Verify_Device TEXT, Comm_Type TEXT, Comm_Speed TEXT, Block_No TEXT, Un_Be_Program TEXT,
    Mfg_ED TEXT, Mfg_Address TEXT, Mfg_size TEXT, Ency_ED TEXT, Encry_Address TEXT, Encry_keysize TEXT,
    Encry_Noofkey TEXT, BL_Version TEXT);
INSERT INTO ConfigSetting VALUES ('1', 'STMicroelectronics', 'STM8S', 'STM8S103F3',
    '0', '0', '0', '00009FF8', '1', '0000000000000000',
    '0', '3.3', '1', '1', '255', '255', '0',
    '255', '255', '0', '0', '255',
    '1', '40', '1',
    '8000', '2000', '4000', '280', '4800', 'B',
    '8000', '4000', '4800', '2000', '280', 'B',
    '0', '400', 'Default', '1.0', '                ',
    '4294967295', '4294967295', '0', '3',
    '', '', '0', '0', '1', '1', '00 00 00 00 00 00',
    '255', '0', '64', '0', '255',
    '0', '0', '256', '0', '0', '0',
    '1', '0000');

-- STM8 option-byte choices (MainWindow.3.xaml.cs Load_database, Load_database_8l,
-- MainWindow.4.xaml.cs Load_database_8AF). Per Opt_id, the loaders read the Bit_0..Bit_7 rows,
-- two per bit in this order (row 0 = bit clear, row 1 = bit set), then the HexRead rows in
-- order of their 2-bit value (HSECNT: 00h, B4h, D2h, E1h). The rows must stay in insert order:
-- the queries have no ORDER BY, so the table has no index. Columns per loader:
--   STM8S  OPT0 ROP, OPT1 UBC, OPT2 AFRi (Bit_i), OPT3 OPT3 bits 0-4, OPT4 OPT4 bits 2-3,
--          OPT7 wait state and OPTBL bootloader (Bit_0); HexRead OPT2 AFR1:AFR0, OPT4 PRSC, OPT5 HSECNT
--   STM8L  OPT0 ROP, OPT1 UBC, OPT3 watchdogs (bits 0-3), OPT5 BOR (bits 0-3),
--          OPT6/OPT7 bootloader check bytes (Bit_0); HexRead OPT4 HSE/LSE stabilisation
--   STM8AF as STM8S, plus OPT6 TMU and OPT17 bootloader (Bit_0)
-- Values: ROP, HSECNT, TMU, wait state and bootloader bytes decimal; PRSC and AFR1:AFR0 hex;
-- single bits "0"/"1".
CREATE TABLE Option_Byte (Opt_id TEXT, Bit_Reader TEXT, Hex_Reader TEXT,
    OPT0 TEXT, OPT0_Value TEXT, OPT1 TEXT, OPT1_Value TEXT, OPT2 TEXT, OPT2_Value TEXT,
    OPT3 TEXT, OPT3_Value TEXT, OPT4 TEXT, OPT4_Value TEXT, OPT5 TEXT, OPT5_Value TEXT,
    OPT6 TEXT, OPT6_Value TEXT, OPT7 TEXT, OPT7_Value TEXT, OPTBL TEXT, OPTBL_Value TEXT,
    OPT17 TEXT, OPT17_Value TEXT);

-- STM8S103F3 (Opt_id 3)
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT2, OPT2_Value, OPT3, OPT3_Value, OPT7, OPT7_Value, OPTBL, OPTBL_Value) VALUES
    ('3', 'Bit_0', '0: AFR0 remapping off', '0', '0: WWDG_HALT: no reset on Halt if WWDG active', '0', '0: No wait state', '0', '0: Bootloader off', '0'),
    ('3', 'Bit_0', '1: AFR0 remapping on',  '1', '1: WWDG_HALT: reset on Halt if WWDG active',    '1', '1: One wait state', '1', '1: Bootloader on (55h)', '85');
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT2, OPT2_Value, OPT3, OPT3_Value) VALUES
    ('3', 'Bit_1', '0: AFR1 remapping off', '0', '0: WWDG_HW: WWDG activated by software', '0'),
    ('3', 'Bit_1', '1: AFR1 remapping on',  '1', '1: WWDG_HW: WWDG activated by hardware', '1');
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT2, OPT2_Value, OPT3, OPT3_Value, OPT4, OPT4_Value) VALUES
    ('3', 'Bit_2', '0: AFR2 remapping off', '0', '0: IWDG_HW: IWDG activated by software', '0', '0: CKAWUSEL: LSI clock for AWU', '0'),
    ('3', 'Bit_2', '1: AFR2 remapping on',  '1', '1: IWDG_HW: IWDG activated by hardware', '1', '1: CKAWUSEL: HSE clock with prescaler for AWU', '1'),
    ('3', 'Bit_3', '0: AFR3 remapping off', '0', '0: LSI_EN: LSI not available as CPU clock', '0', '0: EXTCLK: crystal on OSCIN/OSCOUT', '0'),
    ('3', 'Bit_3', '1: AFR3 remapping on',  '1', '1: LSI_EN: LSI available as CPU clock',     '1', '1: EXTCLK: external clock on OSCIN',  '1');
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT2, OPT2_Value, OPT3, OPT3_Value) VALUES
    ('3', 'Bit_4', '0: AFR4 remapping off', '0', '0: HSITRIM: 3-bit trimming', '0'),
    ('3', 'Bit_4', '1: AFR4 remapping on',  '1', '1: HSITRIM: 4-bit trimming', '1');
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT2, OPT2_Value) VALUES
    ('3', 'Bit_5', '0: AFR5 remapping off', '0'),
    ('3', 'Bit_5', '1: AFR5 remapping on',  '1'),
    ('3', 'Bit_6', '0: AFR6 remapping off', '0'),
    ('3', 'Bit_6', '1: AFR6 remapping on',  '1');
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT0, OPT0_Value, OPT1, OPT1_Value, OPT2, OPT2_Value) VALUES
    ('3', 'Bit_7', 'Read-out protection off',       '0',   '00', '0', '0: AFR7 remapping off', '0'),
    ('3', 'Bit_7', 'Read-out protection on (AAh)',  '170', '00', '0', '1: AFR7 remapping on',  '1');
INSERT INTO Option_Byte (Opt_id, Hex_Reader, OPT2, OPT2_Value, OPT4, OPT4_Value, OPT5, OPT5_Value) VALUES
    ('3', 'HexRead', '00: AFR1:AFR0 remapping off', '0', '00: 24 MHz to 128 kHz prescaler', '0', '2048 HSE cycles (00h)', '0'),
    ('3', 'HexRead', '01: AFR1:AFR0 option 1',      '1', '01: 16 MHz to 128 kHz prescaler', '1', '128 HSE cycles (B4h)',  '180'),
    ('3', 'HexRead', '10: AFR1:AFR0 option 2',      '2', '10: 8 MHz to 128 kHz prescaler',  '2', '8 HSE cycles (D2h)',    '210'),
    ('3', 'HexRead', '11: AFR1:AFR0 option 3',      '3', '11: 4 MHz to 128 kHz prescaler',  '3', '0.5 HSE cycles (E1h)',  '225');

-- STM8S105K4 (Opt_id 14): the same choices, in the same order.
INSERT INTO Option_Byte SELECT '14', Bit_Reader, Hex_Reader, OPT0, OPT0_Value, OPT1, OPT1_Value, OPT2, OPT2_Value,
    OPT3, OPT3_Value, OPT4, OPT4_Value, OPT5, OPT5_Value, OPT6, OPT6_Value, OPT7, OPT7_Value, OPTBL, OPTBL_Value,
    OPT17, OPT17_Value FROM Option_Byte WHERE Opt_id = '3' ORDER BY rowid;

-- STM8L051F3 (Opt_id 19). For this id AAh is read-out protection off, so it comes first.
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT3, OPT3_Value, OPT5, OPT5_Value, OPT6, OPT6_Value, OPT7, OPT7_Value) VALUES
    ('19', 'Bit_0', '0: WWDG_HALT: no reset on Halt if WWDG active', '0', '0: BOR off', '0', '0: Bootloader check byte 1 off', '0',  '0: Bootloader check byte 2 off', '0'),
    ('19', 'Bit_0', '1: WWDG_HALT: reset on Halt if WWDG active',    '1', '1: BOR on',  '1', '1: Bootloader check byte 1 (55h)', '85', '1: Bootloader check byte 2 (AAh)', '170');
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT3, OPT3_Value, OPT5, OPT5_Value) VALUES
    ('19', 'Bit_1', '0: WWDG_HW: WWDG activated by software', '0', '0: BOR_TH bit 0 = 0', '0'),
    ('19', 'Bit_1', '1: WWDG_HW: WWDG activated by hardware', '1', '1: BOR_TH bit 0 = 1', '1'),
    ('19', 'Bit_2', '0: IWDG_HALT: IWDG runs in Halt',        '0', '0: BOR_TH bit 1 = 0', '0'),
    ('19', 'Bit_2', '1: IWDG_HALT: IWDG stopped in Halt',     '1', '1: BOR_TH bit 1 = 1', '1'),
    ('19', 'Bit_3', '0: IWDG_HW: IWDG activated by software', '0', '0: BOR_TH bit 2 = 0', '0'),
    ('19', 'Bit_3', '1: IWDG_HW: IWDG activated by hardware', '1', '1: BOR_TH bit 2 = 1', '1');
INSERT INTO Option_Byte (Opt_id, Bit_Reader, OPT0, OPT0_Value, OPT1, OPT1_Value) VALUES
    ('19', 'Bit_7', 'Read-out protection off (AAh)', '170', '00', '0'),
    ('19', 'Bit_7', 'Read-out protection on',        '0',   '00', '0');
INSERT INTO Option_Byte (Opt_id, Hex_Reader, OPT4, OPT4_Value) VALUES
    ('19', 'HexRead', '00: 1 clock cycle stabilisation',     '0'),
    ('19', 'HexRead', '01: 16 clock cycles stabilisation',   '1'),
    ('19', 'HexRead', '10: 512 clock cycles stabilisation',  '2'),
    ('19', 'HexRead', '11: 4096 clock cycles stabilisation', '3');

-- STM8AF6266 (Opt_id 26): the STM8S choices, with TMU (OPT6) and the bootloader in OPT17.
-- The TMU is off only for 05h, so that choice comes first.
INSERT INTO Option_Byte SELECT '26', Bit_Reader, Hex_Reader, OPT0, OPT0_Value, OPT1, OPT1_Value, OPT2, OPT2_Value,
    OPT3, OPT3_Value, OPT4, OPT4_Value, OPT5, OPT5_Value, NULL, NULL, OPT7, OPT7_Value, NULL, NULL,
    OPTBL, OPTBL_Value FROM Option_Byte WHERE Opt_id = '3' ORDER BY rowid;
UPDATE Option_Byte SET OPT6 = '0: TMU off (05h)', OPT6_Value = '5'
    WHERE rowid = (SELECT min(rowid) FROM Option_Byte WHERE Opt_id = '26' AND Bit_Reader = 'Bit_0');
UPDATE Option_Byte SET OPT6 = '1: TMU on', OPT6_Value = '0'
    WHERE rowid = (SELECT max(rowid) FROM Option_Byte WHERE Opt_id = '26' AND Bit_Reader = 'Bit_0');
