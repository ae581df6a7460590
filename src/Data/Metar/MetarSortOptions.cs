/*
 * Lists the two sort keys for METARs: station identifier and observation time.
 */
namespace PriroRel.Data.Metar
{
    public enum MetarSortOptions
    {
        StationId,
        ObservationTime,
    }
}
