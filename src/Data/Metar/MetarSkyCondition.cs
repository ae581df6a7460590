/*
 * Binds a sky_condition XML element and renders it as readable text. A known cover code becomes a
 * phrase, and a positive cloud base is appended in feet or, through Utils.FeetToMeters, in meters.
 * The rendering is stored per instance, so repeated calls in the same units return the stored text
 * without rebuilding it.
 */
using System.Text;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "sky_condition", Namespace = "", IsNullable = false)]
    public class MetarSkyCondition
    {
        #region Fields
        
        /// <summary>
        /// Caches the last non-empty rendering and the units it was built in.
        /// </summary>
        private string _stringValue;
        /// <summary>
        /// Records which units the stored text uses. It is the only key the cache checks, so the
        /// text keeps the SkyCover and CloudBaseFtAgl values that were current when it was built.
        /// </summary>
        private bool _stringMetricUnits;
        
        #endregion
        
        #region Properties & indexers
        
        [XmlAttributeAttribute("sky_cover")]
        public string SkyCover { get; set; }

        [XmlAttributeAttribute("cloud_base_ft_agl")]
        public int CloudBaseFtAgl { get; set; }
        
        #endregion
        
        #region Methods
        
        public override string ToString()
        {
            // The parameterless override always renders in feet.
            return ToString(false);
        }

        /// <summary>
        /// The text built on the first call is cached. Later calls in the same units return it;
        /// another metricUnits rebuilds it. An empty result is never cached.
        /// </summary>
        public string ToString(bool metricUnits)
        {
            if (string.IsNullOrEmpty(_stringValue) || _stringMetricUnits != metricUnits)
            {
                var sb = new StringBuilder();

                // A code not listed here appends nothing, so only the cloud-base part, if any, is
                // produced.
                switch (SkyCover)
                {
                    case "SKC":
                        sb.Append("Clear");
                        break;

                    case "CLR":
                        // CLR is the only code whose wording changes with the units, because its
                        // ceiling is part of the phrase.
                        sb.Append(metricUnits ? "Clear below 3700 meters agl" : "Clear below 12000 feet agl");
                        break;

                    case "CAVOK":
                        sb.Append("Clear and visibility OK");
                        break;

                    case "FEW":
                        sb.Append("Few");
                        break;

                    case "SCT":
                        sb.Append("Scattered");
                        break;

                    case "BKN":
                        sb.Append("Broken");
                        break;

                    case "OVC":
                        sb.Append("Overcast");
                        break;

                    case "OVX":
                        sb.Append("Sky is obscured");
                        break;

                    case "NSC":
                        sb.Append("No significant clouds");
                        break;
                }

                // A zero or negative base is omitted. For example, BKN with 2500 gives "Broken at
                // 2500 feet agl", and SKC with 0 gives "Clear".
                if (CloudBaseFtAgl > 0)
                {
                    if (metricUnits)
                    {
                        sb.AppendFormat(" at {0} meters agl", Utils.FeetToMeters(CloudBaseFtAgl));
                    }
                    else
                    {
                        sb.AppendFormat(" at {0} feet agl", CloudBaseFtAgl);
                    }
                }

                _stringValue = sb.ToString();
                _stringMetricUnits = metricUnits;
            }

            return _stringValue;
        }

        #endregion
    }
}
