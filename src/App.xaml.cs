using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using PriroRel.Data;
using System.Diagnostics;

namespace PriroRel {
    public partial class App : Application {
        private bool _phoneApplicationInitialized;

        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// The handler is attached before initialization so that exceptions raised while building
        /// the frame still reach it.
        /// </summary>
        public App() {
            this.UnhandledException += Application_UnhandledException;

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached) {
                Current.Host.Settings.EnableFrameRateCounter = true;
            }

            InitializeComponent();
            // RootFrame is created here, so the Navigating subscription below must come after this
            // call.
            InitializePhoneApplication();
            RootFrame.Navigating += RootFrameNavigating;
        }

        /// <summary>
        /// A start navigation to the main page is cancelled and redirected to the what's new page
        /// until the stored WhatsNewVersion matches Version.
        /// </summary>
        private void RootFrameNavigating(object sender, NavigatingCancelEventArgs e) {
            // Only the "?start" URI is intercepted, so later returns to MainPage pass through
            // normally.
            if (e.Uri.ToString().Contains("/MainPage.xaml?start")) {
                var settings = Data.Settings.Load();
                if (settings.WhatsNewVersion != settings.Version) {
                    e.Cancel = true;
                    // The redirect is queued on the dispatcher because the frame cannot start a
                    // new navigation while it is still inside the cancelled one.
                    RootFrame.Dispatcher.BeginInvoke(() => RootFrame.Navigate(new Uri("/Pages/Info/WhatsNew.xaml", UriKind.Relative)));
                }
            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e) {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e) {
        }
        
        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e) {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e) {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e) {
            if (Debugger.IsAttached) {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {
            if (Debugger.IsAttached) {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization
        // Avoid double-initialization
        private void InitializePhoneApplication() {
            // The flag makes a second call a no-op, so the frame and its handlers are created only
            // once.
            if (_phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is assigned on the first Navigated event, which keeps the splash screen
            // visible until the first page exists.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            _phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e) {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
