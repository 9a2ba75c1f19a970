/*
 * Declares DataSet lookups for device manufacturers, the device families of a given manufacturer,
 * and the part details of a given family.
 */
using System.Data;

namespace IOFlasher
{
    public interface IManufacturerTableGateway<T> : ITableGateway<Manufacturer>
    {
        DataSet GetPartDetailsByDeviceFamily(string data);

        DataSet GetDeviceFamilyDetailsByManufacturer(string manufacturer);
        DataSet GetDeviceManufacturer();
    }
}
