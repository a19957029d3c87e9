using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using GenTones;
using LoadTone;

namespace com.telritix.ToneGenerator
{
    /// <summary>
    /// The tone generator's screen: a row of generated tones and a row of a loaded tone for each
    /// of the four transmitters, shown through ToneGeneratorVM.
    /// </summary>
    public partial class wpfToneGenerator : UserControl
    {
        public wpfToneGenerator()
        {
            InitializeComponent();
            GenTonesVM[] genTones = new GenTonesVM[4];
            LoadTonesVM[] loadTones = new LoadTonesVM[4];
            for (int i = 0; i < 4; i++)
            {
                genTones[i] = new GenTonesVM();
                loadTones[i] = new LoadTonesVM();
                spGenTones.Children.Add(new ContentControl { Content = genTones[i] });
                spLoadTones.Children.Add(new ContentControl { Content = loadTones[i] });
            }
            DataContext = new ToneGeneratorVM(genTones, loadTones, spGenTones, spLoadTones);
            // Closes the WPF window, or the Windows Forms form whose ElementHost (wfToneGen) holds it.
            ToneGeneratorVM.CloseAction = () =>
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                    window.Close();
                else
                    System.Windows.Forms.Control.FromChildHandle(((HwndSource)PresentationSource.FromVisual(this)).Handle).FindForm()?.Close();
            };
        }
    }
}
