/*
 * Declares a class with no members, so it adds no behaviour.
 */
namespace FenneDor.Utils
{
    class CSVUtils
    {
    }
}
