/*
 * Code-behind for a collapsible row control that lets the user pick or clear a file for the
 * LoadTonesVM bound as its DataContext, and toggles the row between a collapsed and an expanded
 * height.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using ToneGenerator;

namespace LoadTone
{
    /// <summary>
    /// Interaction logic for ucLoadTone.xaml
    /// </summary>
    public partial class ucLoadTone : UserControl
    {
        public ucLoadTone()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button text holds the state: "-" means expanded, so a click collapses the row to 28
        /// high and shows "+"; otherwise it expands to 55, with width kept at 630.
        /// </summary>
        private void btnExpand_Click(object sender, RoutedEventArgs e)
        {
            if (btnExpand.Content.ToString() == "-")
            {
                btnExpand.Content = '+';
                ucLoadTone1.Height = 28;
                ucLoadTone1.Width = 630;
            }
            else
            {
                btnExpand.Content = '-';
                ucLoadTone1.Height = 55;
                ucLoadTone1.Width = 630;
            }
        }

        /// <summary>
        /// Select and Clear set the file of the row's LoadTonesVM, which tbPath shows.
        /// </summary>
        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // ShowDialog returns a nullable bool, so cancelling or closing the dialog leaves
            // FileName unchanged.
            if (ofd.ShowDialog() == true)
                ((LoadTonesVM)DataContext).FileName = ofd.FileName;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ((LoadTonesVM)DataContext).FileName = string.Empty;
        }
    }
}
