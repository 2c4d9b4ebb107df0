/*
 * Data size units, Byte through Gb, with implicit values 0 to 3.
 */
namespace Common.Storage
{
    public enum DataStorageUnit
    {
        Byte,
        Kb,
        Mb,
        Gb
    }
}
