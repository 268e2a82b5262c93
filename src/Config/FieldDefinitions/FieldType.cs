/*
 * Kinds of field definition: direct, derived or hard-coded, with explicit values.
 */
namespace FenneDor.Config.FieldDefinitions
{
    public enum FieldType
    {
        Direct = 0,
        Derived = 1,
        HardCoded = 2
    }
}
