using System.Windows;
using System.Windows.Controls;

namespace PriroRel.Controls
{
    /// <summary>A no data control.</summary>
    public partial class NoDataControl : UserControl
    {
        /// <summary>Initializes a new instance of the PriroRel.Controls.NoDataControl class.</summary>
        public NoDataControl()
        {
            // The no-data text and icon are fixed in the markup; this control has no behaviour of
            // its own.
            InitializeComponent();
        }
    }
}
