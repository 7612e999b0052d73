/*
 * Zip result codes with explicit values; the default value is OK (0).
 */
namespace LordaNix.CCDPFileReader.Zip
{
    public enum EnumZipResult
    {
        OK = 0,
        NOT_EXIST = 1,
        NOT_DIRECTORY = 2,
        NO_FILES = 3,
        NO_OUTPUT = 4,
        OK_BUT_MISS_FILES = 100,
        UNKNOW = -1
    }
}
