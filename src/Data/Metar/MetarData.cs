/*
 * Deserialization target for a METAR data element. It holds the parsed METAR records and the
 * reported result count, and it can reorder the records by station id or by observation time.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "data", Namespace = "", IsNullable = false)]
    public partial class MetarData
    {
        #region Properties & indexers
        
        [XmlElementAttribute("METAR")]
        public Metar[] Metar { get; set; }
        
        [XmlAttributeAttribute("num_results")]
        public int NumResults { get; set; }
        
        #endregion
        
        #region Methods

        /// <summary>
        /// Copies the array into a list, sorts it with the chosen comparer and replaces Metar with
        /// the result. Any other option keeps the order but still swaps in a new array.
        /// </summary>
        public void Sort(MetarSortOptions sortBy)
        {
            var metar = new List<Metar>(Metar);
            switch (sortBy)
            {
                case MetarSortOptions.StationId:
                    metar.Sort(new StationIdMetarComparer());
                    break;
                case MetarSortOptions.ObservationTime:
                    metar.Sort(new ObservationTimeMetarComparer());
                    break;
            }
            Metar = metar.ToArray();
        }
    
        #endregion
    }
}
