/*
 * XML mapping for one icing condition in a TAF: an intensity code plus a minimum and maximum
 * altitude in feet above ground level.
 */
namespace PriroRel.Data.Taf {
    using System.Xml.Serialization;

    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "icing_condition", Namespace = "", IsNullable = false)]
    public class TafIcingCondition {
        [XmlAttributeAttribute("icing_intensity")]
        public string IcingIntensityText { get; set; }

        [XmlAttributeAttribute("icing_min_alt_ft_agl")]
        public int IcingMinAltFtAgl { get; set; }

        [XmlAttributeAttribute("icing_max_alt_ft_agl")]
        public int IcingMaxAltFtAgl { get; set; }

        /// <summary>
        /// Computed for display only; XmlIgnore keeps it out of serialization, so only the raw code
        /// is read and written.
        /// </summary>
        [XmlIgnore]
        public string IcingIntensity {
            get {
                if (!string.IsNullOrEmpty(IcingIntensityText)) {
                    // Maps "0" to None, "1" to Light, "2" to "5" to Moderate and "6" to "9" to
                    // Severe. Any other text, including null or empty, is returned unchanged.
                    switch (IcingIntensityText) {
                        case "0":
                            return "None";
                        case "1":
                            return "Light";
                        case "2":
                        case "3":
                        case "4":
                        case "5":
                            return "Moderate";
                        case "6":
                        case "7":
                        case "8":
                        case "9":
                            return "Severe";
                    }
                }
                return IcingIntensityText;
            }
        }
    
    }
}
