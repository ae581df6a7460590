namespace PriroRel.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A user control used for the SettingsItem control
    /// </summary>
    public partial class SettingsItem : UserControl
    {
        /// <summary>
        /// Gets or sets the label of the item.
        /// </summary>
        public string Label
        {
            // The label is stored directly in the text block, so there is no separate backing
            // field.
            get
            {
                return this.textBlockLabel.Text;
            }

            set
            {
                this.textBlockLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the Description of the item.
        /// </summary>
        public string Description
        {
            // The description is stored directly in the text block, so there is no separate
            // backing field.
            get
            {
                return this.textBlockDescription.Text;
            }

            set
            {
                this.textBlockDescription.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the target page for the user controller.
        /// </summary>
        public string TargetPage { get; set; }
        
        /// <summary>
        /// Constructor that initializes the UI components.
        /// </summary>
        public SettingsItem()
        {
            this.InitializeComponent();
        }
    }
}
