using System.Windows;
using System.Windows.Controls;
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
        /// The collapsed height of 28 shows only the first grid row. Content is set to a char,
        /// whose ToString still matches the string "-".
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
    }
}
