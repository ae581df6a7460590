#pragma warning disable 1591

namespace PriroRel.Pages.Settings {
    
    
    public partial class StartScreen {
        #region Xaml Designer generated code
        
        internal global::System.Windows.Controls.Grid LayoutRoot;
        
        internal global::System.Windows.Controls.StackPanel TitlePanel;
        
        internal global::System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal global::System.Windows.Controls.TextBlock PageTitle;
        
        internal global::System.Windows.Controls.Grid ContentPanel;

        internal global::System.Windows.Controls.TextBlock textBlockLabel;
        internal global::System.Windows.Controls.TextBlock textBlockDescription;

        internal global::Microsoft.Phone.Controls.ListPicker listPicker;

        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton barIconDone;

        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton barIconCancel;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/PriroRel;component/Pages/Settings/StartScreen.xaml", global::System.UriKind.Relative));
            this.LayoutRoot = ((global::System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((global::System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((global::System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.PageTitle = ((global::System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.ContentPanel = ((global::System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.textBlockLabel = ((global::System.Windows.Controls.TextBlock)(this.FindName("textBlockLabel")));
            this.textBlockDescription = ((global::System.Windows.Controls.TextBlock)(this.FindName("textBlockDescription")));
            this.listPicker = ((global::Microsoft.Phone.Controls.ListPicker)(this.FindName("listPicker")));
            this.barIconDone = ((global::Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("barIconDone")));
            this.barIconCancel = ((global::Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("barIconCancel")));
        }
        #endregion
    }
}

#pragma warning restore 1591
