/*
 * Three orderings for share history: by date, by name or by destination.
 */
namespace SnagitCommonDotNet.ShareHistory
{
    public enum SortingType
    {
        Date,
        Name,
        Destination
    }
}
