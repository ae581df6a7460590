/*
 * Draws a horizontal spectrum strip of coloured blocks, one per RangeInfo, with a one-pixel black
 * separator on each side of every block, and marks the block equal to Current. Render rebuilds the
 * strip from scratch on each call. It calls Compute(440) on the list before reading any Width or
 * Start. When Current is set, a marker image is moved over that block and the separators on both
 * sides of it are painted white.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using PriroRel.Data;

namespace PriroRel.Controls
{
    public partial class NavBar
    {
        /// <summary>
        /// Only readable inside the control; set it before Render so that the matching block is
        /// found and highlighted.
        /// </summary>
        public RangeInfo Current { private get; set; }

        public NavBar()
        {
            InitializeComponent();
        }

        public void Render(RangeInfoList rangeInfoList)
        {
            stackPanelSpectrum.Children.Clear();

            // The leading separator sits at child index 0, so every block has a separator at its
            // index minus one.
            stackPanelSpectrum.Children.Add(new Rectangle
            {
                Width = 1,
                Fill = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)),
                StrokeThickness = 0
            });

            rangeInfoList.Compute(440);
            var block = 1;
            var index = 1;
            foreach (var info in rangeInfoList.RangeInfo)
            {
                // Width - 1 keeps the block plus its trailing separator equal to info.Width; for
                // example, Width 20 gives a 19-pixel block and a 1-pixel separator.
                var rect = new Rectangle
                               {
                                   Width = info.Width - 1,
                                   Fill = info.FillColor,
                                   StrokeThickness = 0
                               };
                var sep = new Rectangle
                              {
                                  Width = 1,
                                  Fill = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)),
                                  StrokeThickness = 0
                              };
                // block tracks the child index of the block being added: 1, 3, 5 and so on,
                // because each step adds two children.
                if (info == Current)
                {
                    index = block;
                }
                stackPanelSpectrum.Children.Add(rect);
                stackPanelSpectrum.Children.Add(sep);
                block += 2;
            }

            if (Current != null)
            {
                // The marker sits 5 pixels left of the block's midpoint; for example, Start 100
                // and Width 40 give 100 + 20 - 5 = 115.
                var left = Current.Start + Current.Width/2 - 5;
                imageMarker.Margin = new Thickness(left, 0, 0, 0);
                imageMarker.Visibility = Visibility.Visible;

                if (index > 0)
                {
                    // With the block at child index `index`, index - 1 is the separator before it
                    // and index + 1 is the one after it; both are painted white.
                    var current = stackPanelSpectrum.Children[index - 1] as Rectangle;
                    if (current != null)
                    {
                        current.Fill = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                    }
                }

                var next = stackPanelSpectrum.Children[index + 1] as Rectangle;
                if (next != null)
                {
                    next.Fill = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }
            }
        }
    }
}
