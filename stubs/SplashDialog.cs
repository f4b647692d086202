// Stand-in for the outside UI library's busy screen: a small window over its owner with a message.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SolriroUI.Dialogs
{
    public class SplashDialog
    {
        private readonly Window owner;
        private Window window;

        public SplashDialog(Window owner)
        {
            this.owner = owner;
        }

        /// <summary>Shows the message; a cancel button calling cancel is offered when it is not null.</summary>
        public void Show(string message, Action cancel)
        {
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = message, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 12, Width = 240 });
            if (cancel != null)
            {
                var button = new Button { Content = "Cancel", HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80, Margin = new Thickness(0, 8, 0, 0) };
                button.Click += (s, e) => cancel();
                panel.Children.Add(button);
            }
            // A window can own another only once it has been shown.
            var shownOwner = owner != null && owner.IsVisible ? owner : null;
            window = new Window
            {
                Owner = shownOwner,
                Content = panel,
                WindowStyle = WindowStyle.None,
                BorderBrush = System.Windows.Media.Brushes.Gray,
                BorderThickness = new Thickness(1),
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = shownOwner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            window.Show();
            // The busy work that follows runs on this thread, so the window is painted first.
            window.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }

        public void Close()
        {
            window?.Close();
            window = null;
        }
    }
}
