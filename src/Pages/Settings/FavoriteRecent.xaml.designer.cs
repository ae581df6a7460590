#pragma warning disable 1591

namespace PriroRel.Pages.Settings {
    
    
    public partial class FavoriteRecent {
        #region Xaml Designer generated code
        
        internal global::System.Windows.Controls.Grid LayoutRoot;
        
        internal global::System.Windows.Controls.StackPanel TitlePanel;
        
        internal global::System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal global::System.Windows.Controls.TextBlock PageTitle;
        
        internal global::System.Windows.Controls.Grid ContentPanel;
        
        internal global::System.Windows.Controls.Button buttonClearFavorite;

        internal global::System.Windows.Controls.Button buttonClearRecent;

        internal global::System.Windows.Shapes.Rectangle rectangleBackground;

        internal global::System.Windows.Controls.Image imageError;

        internal global::System.Windows.Controls.TextBlock textBlockDidYouKnowLabel;

        internal global::System.Windows.Controls.TextBlock textBlockDidYouKnowText;

        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton barIconDone;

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
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/PriroRel;component/Pages/Settings/FavoriteRecent.xaml", global::System.UriKind.Relative));
            this.LayoutRoot = ((global::System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((global::System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((global::System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.PageTitle = ((global::System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.ContentPanel = ((global::System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.buttonClearFavorite = ((global::System.Windows.Controls.Button)(this.FindName("buttonClearFavorite")));
            this.buttonClearRecent = ((global::System.Windows.Controls.Button)(this.FindName("buttonClearRecent")));
            this.rectangleBackground = ((global::System.Windows.Shapes.Rectangle)(this.FindName("rectangleBackground")));
            this.imageError = ((global::System.Windows.Controls.Image)(this.FindName("imageError")));
            this.textBlockDidYouKnowLabel = ((global::System.Windows.Controls.TextBlock)(this.FindName("textBlockDidYouKnowLabel")));
            this.textBlockDidYouKnowText = ((global::System.Windows.Controls.TextBlock)(this.FindName("textBlockDidYouKnowText")));
            this.barIconDone = ((global::Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("barIconDone")));
        }
        #endregion
    }
}

#pragma warning restore 1591
