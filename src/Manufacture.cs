/*
 * Looks up device data in three steps through DataAccess: manufacturer names, then one
 * manufacturer's column from MCU_Family, then the part names for one family. Each method builds
 * SQL text, runs it, and returns the resulting DataSet, or null if any exception occurs along the
 * way.
 */
namespace IOFlasher
{
    using System;
    using System.Linq;

    using System.Data;
    using IOFlasher;
    using IOFlasher.DAL;

    /// <summary>
    /// Mirrors the two columns selected from the Manufacturer table.
    /// </summary>
    public class Manufacturer
    {
        public string Name { get; set; }

        public int DisplayFlag { get; set; }
    }

    public interface IManufacturerTableGateway<Manufacturer> : ITableGateway<Manufacturer>
    {
        DataSet GetDeviceManufacturer();

        DataSet GetDeviceFamilyDetailsByManufacturer(string manufacturer);

        DataSet GetPartDetailsByDeviceFamily(string data);
    }

    public class ManufacturerTableGateway : IManufacturerTableGateway<Manufacturer>
    {
        public DataSet GetDeviceManufacturer()
        {
            try
            {
                DataAccess objDal = new DataAccess();
                string commandText = @"select Name,DisplayFlag from Manufacturer";
                DataSet dataSet = objDal.ExecuteDataset(commandText);
                return dataSet;
            }
            catch (Exception)
            {

            }
            return null;
        }

        public DataSet GetDeviceFamilyDetailsByManufacturer(string manufacturer)
        {
            try
            {
                DataAccess objDal = new DataAccess();
                // The manufacturer is used as a column name, not a value. Wrapping it in double
                // quotes and doubling any quote inside keeps it a single identifier, so a"b
                // becomes "a""b". The query returns that one column for every MCU_Family row.
                string commandText = @"select """ + manufacturer.Replace("\"", "\"\"") + @""" from MCU_Family";
                DataSet dataSet = objDal.ExecuteDataset(commandText);
                return dataSet;
            }
            catch (Exception)
            {

            }
            return null;
        }

        public DataSet GetPartDetailsByDeviceFamily(string data)
        {
            try
            {
                var controller = "";
                // The table is picked from the family text, and STM8 is tested first. "STM8S"
                // selects STM8Controller, while an STM32 family uses its own text as the table
                // name. Any other text leaves the table name empty.
                if (data.Contains("STM8"))
                {
                    controller = "STM8Controller";
                }
                else if (data.Contains("STM32"))
                {
                    controller = data;
                }

                DataAccess objDal = new DataAccess();

                // The family is also the Series filter, with single quotes doubled so the value
                // stays one string literal.
                string commandText = @"select Name from """ + controller.Replace("\"", "\"\"") + @""" Where Series='" + data.Replace("'", "''") + "' ";
                DataSet dataSet = objDal.ExecuteDataset(commandText);
                return dataSet;
            }
            catch (Exception)
            {

            }
            return null;
        }
    }
}
