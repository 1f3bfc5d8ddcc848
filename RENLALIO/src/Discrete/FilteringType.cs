/*
 * The first member, none, is 0 and so is the default of an unset value.
 */
namespace RENLALIO.Discrete
{
    public enum FilteringType { none, median, hystieresis }
}
