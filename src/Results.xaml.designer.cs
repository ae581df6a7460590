#pragma warning disable 1591

namespace PriroRel {
    
    
    public partial class Results {
        #region Xaml Designer generated code
        
        internal global::System.Windows.Controls.Grid LayoutRoot;
        
        internal global::System.Windows.Controls.ProgressBar progressBar;
        
        internal global::System.Windows.Controls.StackPanel TitlePanel;
        
        internal global::System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal global::System.Windows.Controls.TextBlock PageTitle;
        
        internal global::System.Windows.Controls.StackPanel MainContent;
        
        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton barIconRefresh;
        
        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton barIconFavorite;
        
        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton barIconRaw;

        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton barIconSettings;
        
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
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/PriroRel;component/Results.xaml", global::System.UriKind.Relative));
            this.LayoutRoot = ((global::System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.progressBar = ((global::System.Windows.Controls.ProgressBar)(this.FindName("progressBar")));
            this.TitlePanel = ((global::System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((global::System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.PageTitle = ((global::System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.MainContent = ((global::System.Windows.Controls.StackPanel)(this.FindName("MainContent")));
            this.barIconRefresh = ((global::Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("barIconRefresh")));
            this.barIconFavorite = ((global::Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("barIconFavorite")));
            this.barIconRaw = ((global::Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("barIconRaw")));
            this.barIconSettings = ((global::Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("barIconSettings")));
        }
        #endregion
    }
}

#pragma warning restore 1591
