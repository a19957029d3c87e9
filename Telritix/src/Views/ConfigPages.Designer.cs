using System.Windows.Forms;

namespace Telritix.Views
{
    partial class ConfigPages
    {
        private FlowLayoutPanel flpConfig;
        private Label lblIpAddress, lblPortNum, lblProfile;
        private TextBox tbIpAddress;
        private NumericUpDown nudPortNum;
        public DataGridView dgvFreqLO;
        public UcJesdConfig ucJesdConfig1;
        public FloatingPoint floatingPoint1;
        public TrackingCals trackingCals1;

        private void InitializeComponent()
        {
            flpConfig = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
            lblIpAddress = new Label { Text = "Board IP Address", AutoSize = true };
            tbIpAddress = new TextBox { Width = 150 };
            lblPortNum = new Label { Text = "Port Number", AutoSize = true };
            nudPortNum = new NumericUpDown { Maximum = 65535, Width = 150 };
            lblProfile = new Label { Text = RxProfileName, AutoSize = true };
            dgvFreqLO = new DataGridView { Width = 320, Height = 60, AllowUserToAddRows = false, RowHeadersVisible = false };
            dgvFreqLO.Columns.Add("Setting", "Setting");
            dgvFreqLO.Columns.Add("Value", "Value");
            dgvFreqLO.Columns[0].ReadOnly = true;
            dgvFreqLO.Rows.Add("RF LO (MHz)", "2500");
            dgvFreqLO.CellValueChanged += dgvFreqLO_CellValueChanged;
            ucJesdConfig1 = new UcJesdConfig();
            floatingPoint1 = new FloatingPoint();
            trackingCals1 = new TrackingCals();
            tbIpAddress.Validated += SaveAddress;
            nudPortNum.Validated += SaveAddress;

            flpConfig.Controls.AddRange(new Control[] { lblIpAddress, tbIpAddress, lblPortNum, nudPortNum, lblProfile,
                dgvFreqLO, ucJesdConfig1, floatingPoint1, trackingCals1 });
            Controls.Add(flpConfig);
            Name = "ConfigPages";
            Size = new System.Drawing.Size(900, 575);
        }
    }

    /// <summary>JESD204B settings of the Config view: the converter resolution Np.</summary>
    public class UcJesdConfig : UserControl
    {
        public NumericUpDown nudNp = new NumericUpDown { Minimum = 12, Maximum = 16, Increment = 4, Value = 16, Left = 40 };

        public UcJesdConfig()
        {
            Controls.Add(new Label { Text = "Np", Width = 40 });
            Controls.Add(nudNp);
            Height = 30;
        }

        public byte NpValue { get { return (byte)nudNp.Value; } }
    }

    /// <summary>Rx data format of the Config view.</summary>
    public class FloatingPoint : UserControl
    {
        public ComboBox cbMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 80, Width = 180 };

        public FloatingPoint()
        {
            cbMode.Items.AddRange(new object[] { "GainWithNoCompensation", "GainWithFloatingPoint" });
            cbMode.SelectedIndex = 0;
            Controls.Add(new Label { Text = "Rx data", Width = 80 });
            Controls.Add(cbMode);
            Size = new System.Drawing.Size(270, 30);
        }
    }
}
