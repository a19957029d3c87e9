/*
 * Shows a borderless start-up window that fades in and displays a version line, a status text and
 * a gradient progress bar, then fades out and disposes itself. ShowForm builds the single instance
 * and runs its message loop on the calling thread, while SetStatus and CloseForm reach that
 * instance through the static m_splashScreen field. A 10 ms timer drives the form on its own
 * thread: it steps the opacity, copies the pending status into the label, advances the static
 * progress value and redraws the bar. CloseForm uses Invoke to make the opacity step negative, so
 * later ticks fade the form out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Telritix.Generic
{
    /// <summary>
    /// Start-up screen that fades in and shows the status line and a progress bar. Only one
    /// instance is reachable, through m_splashScreen, and the static methods act on it.
    /// </summary>
    public class SplashScreenClass : Form
    {
        // VARIABLES

        public static double CompletionFraction = 0.0;
        public static double IncrementPerDll = 1.0;
        /// <summary>
        /// Advanced by SmoothIncrement on every tick and clamped to CompletionFraction by
        /// updateProgressBar.
        /// </summary>
        public static double progress = 0.0;
        /// <summary>
        /// Step added to progress on each tick. It is recomputed by each SetStatus call.
        /// </summary>
        static double SmoothIncrement = 0.01;

        /// <summary>
        /// SetStatus writes this field and the next tick copies it into lblStatus, so a new status
        /// shows up within one timer interval.
        /// </summary>
        private string m_Status;
        /// <summary>
        /// Area filled by pnlStatus_Paint. It is set only by updateProgressBar.
        /// </summary>
        private Rectangle m_Progress;
        /// <summary>
        /// With 0.01 opacity per tick, a full fade in or out nominally takes 100 ticks of 10 ms,
        /// about one second.
        /// </summary>
        private const int TIMER_INTERVAL = 10;
        private double m_OpacityDecrement = 0.01;
        /// <summary>
        /// The sign chooses the direction of the fade. It is positive until CloseForm sets it to
        /// the negated decrement.
        /// </summary>
        private double m_OpacityIncrement = 0.01;
        /// <summary>
        /// Counts ticks since the timer started. pnlStatus_Paint waits on this count.
        /// </summary>
        private int m_ActualTicks = 0;
        /// <summary>
        /// Kept between calls so updateProgressBar's else branch can redraw the bar at its last
        /// size.
        /// </summary>
        int width = 0;
        int height = 0;
        Color progressColor1 = Color.LawnGreen;
        Color progressColor2 = Color.Transparent;
        AutoUpdate au = AutoUpdate.Instance;
        private string version;

        /// <summary>
        /// Owns timer1, so Dispose(bool) also releases the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.PictureBox pbProgressBar;
        private System.Windows.Forms.PictureBox pBx_Raldaren_Logo;


        /// <summary>
        /// Set by ShowForm and cleared by CloseForm. While it is null, SetStatus and the tick's bar
        /// update do nothing.
        /// </summary>
        private static SplashScreenClass m_splashScreen = null;
        public static int dllcount = 0;
        public static string statusmsg = "Loading Components...";

        public SplashScreenClass()
        {

            // Must run first, because the lines below use lblVersion and timer1.
            InitializeComponent();
            
            // Preview is shown only when beta is not "0". For example major "2", beta "1" and
            // preview "0" give "Version 2 Beta 1".
            version = "Version " + au.AppVerMajor;

            if (au.AppVerBeta != "0")
            {
                version = version + " Beta " + au.AppVerBeta;
                if (au.AppVerPreview != "0")
                    version = version + " Preview " + au.AppVerPreview;
            }
           
            lblVersion.Text = version;
            // Starting fully transparent lets the first ticks fade the form in.
            Opacity = 0.0;
            timer1.Interval = TIMER_INTERVAL;
            timer1.Start();
        }

        /// <summary>
        /// Application.Run blocks the calling thread until this form closes.
        /// </summary>
        public static void ShowForm()
        {

            m_splashScreen = new SplashScreenClass();

           Application.Run((Form)m_splashScreen);
        }

        /// <summary>
        /// Waits 5 s, then on the splash's own thread fills the bar and makes the opacity step
        /// negative so the timer fades the form out. After this, SetStatus does nothing because
        /// m_splashScreen is null.
        /// </summary>
        public static void CloseForm()
        {
            Thread.Sleep(5000);
            if (m_splashScreen != null && !m_splashScreen.IsDisposed)
            {
                // Invoke runs the delegate on the form's thread and waits for it, so the bar and
                // opacity fields are changed there and not alongside a tick.
                m_splashScreen.Invoke((MethodInvoker)delegate
                {
                    m_splashScreen.updateProgressBar(1.0);
                    m_splashScreen.m_OpacityIncrement = -m_splashScreen.m_OpacityDecrement;
                });
            }
            m_splashScreen = null;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            m_ActualTicks++;
            // While fading in, the opacity stops changing once it reaches 1.0.
            if (m_OpacityIncrement > 0)
            {
                if (Opacity < 1.0)
                    Opacity += m_OpacityIncrement;
            }
            else
            {
                // When opacity reaches 0 the timer stops, then closes the form.
                if (Opacity > 0.0)
                    Opacity += m_OpacityIncrement;
                else
                {
                    timer1.Stop();
                    // Disposing the form ends the message loop that Application.Run started in
                    // ShowForm.
                    Dispose();
                }
            }
            lblStatus.Text = m_Status;
            progress += SmoothIncrement;
            // After CloseForm the field is null, so during the fade-out the bar stays as CloseForm
            // last drew it.
            if (m_splashScreen != null)
                m_splashScreen.updateProgressBar(0.0);
        }

        public static void SetStatus(string newStatus)
        {
            if (m_splashScreen == null)
                return;

            m_splashScreen.m_Status = newStatus;
            // Spreads the remaining gap over 20 ticks. For example, CompletionFraction 0.5 and
            // progress 0.3 give 0.01 per tick, about 200 ms. The step is negative if progress is
            // already past CompletionFraction.
            SmoothIncrement = (SplashScreenClass.CompletionFraction - progress) / 20.0;
        }

        private void pnlStatus_Paint(object sender, PaintEventArgs e)
        {
            // Waits for two ticks so m_Progress has first had a chance to be set from the bar's
            // size.
            if (e.ClipRectangle.Width > 0 && m_ActualTicks > 1)
            {
                // The gradient runs from LawnGreen to transparent across m_Progress, so the
                // brush's bounds match the area it fills.
                System.Drawing.Drawing2D.LinearGradientBrush progressBrush = new System.Drawing.Drawing2D.LinearGradientBrush(m_Progress, progressColor1, progressColor2, System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal);
                e.Graphics.FillRectangle(progressBrush, m_Progress);
            }
        }

        /// <summary>
        /// The argument only matters when it is exactly 1.0. The timer passes 0.0, which leaves the
        /// decision to progress alone.
        /// </summary>
        private void updateProgressBar(double value)
        {
            // Forcing progress to 1.0 sends the call to the else branch, which draws the bar at
            // the last width.
            if (value == 1.0)
            {
                progress = value;
            }

            if (progress < SplashScreenClass.CompletionFraction)
            {

                // Width follows CompletionFraction, not progress. For example, 652 px × 0.25 gives
                // 163 px.
                width = (int)Math.Floor(this.pbProgressBar.ClientRectangle.Width * SplashScreenClass.CompletionFraction);

                height = this.pbProgressBar.ClientRectangle.Height;

                int x = this.pbProgressBar.ClientRectangle.X;
                int y = this.pbProgressBar.ClientRectangle.Y;

                // A CompletionFraction of 0 gives width 0, so nothing is invalidated and
                // m_Progress keeps its earlier value.
                if (width > 0 && height > 0)
                {
                    m_Progress = new Rectangle(x, y, width, height);
                    // Invalidating just this rectangle makes pnlStatus_Paint run with a clip of
                    // that size.
                    this.pbProgressBar.Invalidate(m_Progress);
                }
            }
            else
            {

                // Clamps progress to CompletionFraction and reuses the width and height from the
                // last update.
                progress = SplashScreenClass.CompletionFraction;
                // If the first branch has never run, width and height are still 0 here.
                m_Progress = new Rectangle(this.pbProgressBar.ClientRectangle.X, this.pbProgressBar.ClientRectangle.Y, width, height);
                this.pbProgressBar.Invalidate(m_Progress);

            }


        }

        private void SplashScreenClass_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Cancels any close reported as UserClosing. Closes for other reasons go ahead.
            e.Cancel = (e.CloseReason == CloseReason.UserClosing);
        }

        /// <summary>
        /// Disposing components also disposes timer1, because it was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides laying out the controls, this wires Tick to timer1_Tick, the bar's Paint to
        /// pnlStatus_Paint, and FormClosing to the handler that blocks user closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreenClass));
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblVersion = new System.Windows.Forms.Label();
            this.pbProgressBar = new System.Windows.Forms.PictureBox();
            this.pBx_Raldaren_Logo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBx_Raldaren_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(471, 173);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(177, 54);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(12, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(448, 29);
            this.label1.TabIndex = 5;
            this.label1.Text = "ADRV9009 Transceiver Evaluation Software";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(15, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(179, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Loading Components .... Please wait";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.White;
            this.lblStatus.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblStatus.Location = new System.Drawing.Point(15, 193);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(54, 13);
            this.lblStatus.TabIndex = 6;
            this.lblStatus.Text = "Loading...";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = System.Drawing.Color.DimGray;
            this.lblVersion.Location = new System.Drawing.Point(18, 138);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblVersion.Size = new System.Drawing.Size(160, 14);
            this.lblVersion.TabIndex = 9;
            this.lblVersion.Text = "Version 1.1.0 Beta X Preview Y";
            // 
            // pbProgressBar
            // 
            this.pbProgressBar.BackColor = System.Drawing.Color.DimGray;
            this.pbProgressBar.Location = new System.Drawing.Point(0, 229);
            this.pbProgressBar.Name = "pbProgressBar";
            this.pbProgressBar.Size = new System.Drawing.Size(652, 10);
            this.pbProgressBar.TabIndex = 10;
            this.pbProgressBar.TabStop = false;
            this.pbProgressBar.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlStatus_Paint);
            // 
            // pBx_Raldaren_Logo
            // 
            this.pBx_Raldaren_Logo.Image = global::DataClass.Properties.Resources.RadioVerse_670X135;
            this.pBx_Raldaren_Logo.Location = new System.Drawing.Point(0, -1);
            this.pBx_Raldaren_Logo.Name = "pBx_Raldaren_Logo";
            this.pBx_Raldaren_Logo.Size = new System.Drawing.Size(403, 99);
            this.pBx_Raldaren_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBx_Raldaren_Logo.TabIndex = 12;
            this.pBx_Raldaren_Logo.TabStop = false;
            // 
            // SplashScreenClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(650, 239);
            this.ControlBox = false;
            this.Controls.Add(this.pBx_Raldaren_Logo);
            this.Controls.Add(this.pbProgressBar);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox2);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreenClass";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashScreenClass_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBx_Raldaren_Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
