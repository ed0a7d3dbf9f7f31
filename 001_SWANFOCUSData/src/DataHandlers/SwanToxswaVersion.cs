/*
 * Numbers TOXSWA file formats by SWAN major version, zero meaning unknown.
 */
namespace SWAN.FOCUSData.DataHandlers
{
    public enum SwanToxswaVersion
    {
        Unknown = 0,
        Swan3 = 3,
        Swan4 = 4,
        Swan5 = 5
    }
}
