/*
 * XML binding for a turbulence_condition element. It holds the raw intensity code and the altitude
 * bounds in feet above ground, and it gives a readable intensity.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "turbulence_condition", Namespace = "", IsNullable = false)]
    public class TafTurbulenceCondition
    {
        #region Properties & indexers
        
        [XmlAttributeAttribute("turbulence_intensity")]
        public string TurbulenceIntensityText { get; set; }
        
        [XmlAttributeAttribute("turbulence_min_alt_ft_agl")]
        public int TurbulenceMinAltFtAgl { get; set; }
        
        [XmlAttributeAttribute("turbulence_max_alt_ft_agl")]
        public int TurbulenceMaxAltFtAgl { get; set; }
        
        /// <summary>
        /// Not serialized; it is derived from TurbulenceIntensityText on each read. Digits 0–9 map
        /// to None, Light, Moderate (2–5) or Severe (6–9), so "4" gives "Moderate". Any other text,
        /// null or empty value is returned unchanged, so "X" gives "X".
        /// </summary>
        [XmlIgnoreAttribute]
        public string TurbulenceIntensity
        {
            get
            {
                if (!string.IsNullOrEmpty(TurbulenceIntensityText))
                {
                    switch (TurbulenceIntensityText)
                    {
                        case "0": return "None";
                        case "1": return "Light";
                        case "2": return "Moderate";
                        case "3": return "Moderate";
                        case "4": return "Moderate";
                        case "5": return "Moderate";
                        case "6": return "Severe";
                        case "7": return "Severe";
                        case "8": return "Severe";
                        case "9": return "Severe";
                    }
                }
                return TurbulenceIntensityText;
            }
        }

        #endregion
    }
}
