/*
 * One sky_condition entry of a TAF, filled by XmlSerializer from its attributes and turned into a
 * readable phrase in feet or meters. The phrase joins a description of the sky cover code with an
 * optional cloud base height.
 */
using System.Text;
using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
    [XmlRoot(ElementName = "sky_condition", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public class TafSkyCondition
    {
        /// <summary>
        /// These hold the last built phrase and the units it was built in. They do not track
        /// SkyCover or CloudBaseFtAgl, so the phrase reflects the values present when it was built.
        /// </summary>
        private string _stringValue;
        private bool _stringMetricUnits;

        [XmlAttribute("sky_cover")]
        public string SkyCover { get; set; }

        [XmlAttribute("cloud_base_ft_agl")]
        public int CloudBaseFtAgl { get; set; }

        [XmlAttribute("cloud_type")]
        public string CloudType { get; set; }

        public override string ToString()
        {
            // The parameterless form always uses feet.
            return ToString(false);
        }

        public string ToString(bool metricUnits)
        {
            // The result is kept in _stringValue and returned on later calls in the same units. An
            // empty result is rebuilt on every call.
            if (string.IsNullOrEmpty(_stringValue) || _stringMetricUnits != metricUnits)
            {
                var messageBuilder = new StringBuilder();

                // A null or unlisted cover code appends nothing. The result is then only the
                // height part, such as " at 3000 feet agl" with its leading space, or empty.
                switch (SkyCover)
                {
                    case "SKC":
                        messageBuilder.Append("Clear");
                        break;
                    case "CLR":
                        if (metricUnits)
                        {
                            // These are fixed texts, not values produced by Utils.FeetToMeters.
                            messageBuilder.Append("Clear below 3700 meters agl");
                        }
                        else
                        {
                            messageBuilder.Append("Clear below 12000 feet agl");
                        }
                        break;
                    case "CAVOK":
                        messageBuilder.Append("Clear and visibility OK");
                        break;
                    case "FEW":
                        messageBuilder.Append("Few");
                        break;
                    case "SCT":
                        messageBuilder.Append("Scattered");
                        break;
                    case "BKN":
                        messageBuilder.Append("Broken");
                        break;
                    case "OVC":
                        messageBuilder.Append("Overcast");
                        break;
                    case "OVX":
                        messageBuilder.Append("Sky is obscured");
                        break;
                    case "NSC":
                        messageBuilder.Append("No significant clouds");
                        break;
                }

                // A base of zero or less counts as absent, which is also the int default when the
                // attribute is missing. For example, BKN with 3000 gives "Broken at 3000 feet
                // agl". In metric mode 3000 is passed through Utils.FeetToMeters instead.
                if (CloudBaseFtAgl > 0)
                {
                    if (metricUnits)
                    {
                        messageBuilder.AppendFormat(" at {0} meters agl", Utils.FeetToMeters(CloudBaseFtAgl));
                    }
                    else
                    {
                        messageBuilder.AppendFormat(" at {0} feet agl", CloudBaseFtAgl);
                    }
                }

                _stringValue = messageBuilder.ToString();
                _stringMetricUnits = metricUnits;
            }

            return _stringValue;
        }
    }
}
