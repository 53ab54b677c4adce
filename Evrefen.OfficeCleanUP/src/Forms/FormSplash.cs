using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Evrefen.OfficeCleanUP.Forms
{
    /// <summary>
    /// Provides a splash screen that can be shown to user while his task is being processed.
    /// </summary>
    /// <remarks>
    /// To use FormSplash you should call StartSplash() with the frame whose settings hold the splash picture
    /// and optionally the transparent color. After that you can close the splash screen by calling CloseSplash().
    /// </remarks>
    public class FormSplash : Form
    {
        /// <summary>
        /// Placeholder structure for splash screen parameters
        /// </summary>
        private struct SplashParam
        {
            internal readonly Bitmap Image;
            internal readonly Color TransparentColor;

            internal SplashParam(Bitmap image, Color transparentColor)
            {
                Image = image;
                TransparentColor = transparentColor;
            }
        }

        /// <summary>
        /// Holds the current instance of FormSplash.
        /// </summary>
        private static FormSplash _instance;

        private static bool _nottransparent;

        /// <summary>
        /// Splash screen parameters
        /// </summary>
        private SplashParam _splashParam;


        /// <summary>
        /// Holds the thread that creates the form and instance of this class
        /// </summary>
        private static Thread _instanceCaller;

        #region Constructors

        /// <summary>
        /// Custom constructor
        /// </summary>
        private FormSplash(SplashParam splashParam)
        {
            _splashParam = splashParam;

            // Turned off for every control in the process, because the splash form is created and
            // closed from different threads.
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();

            //Make form transparent - it is the background of splash screen.
            if (_nottransparent)
            {
                // The back color equals the transparency key, so the form background itself is
                // invisible and only the image shows.
                BackColor = TransparencyKey = splashParam.TransparentColor;
            }

            if (splashParam.Image != null)
            {
                if (_nottransparent)
                {
                    //Make the splash image background transparent
                    splashParam.Image.MakeTransparent(splashParam.TransparentColor);
                }

                // The form takes the size of the image; without an image it keeps the default
                // client size of 284 by 264.
                Width = splashParam.Image.Width;
                Height = splashParam.Image.Height;
            }
        }

        /// <summary>
        /// Disposes the splash image and the form
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The bitmap comes from the frame settings and is disposed with the form, so any
                // later splash must get a new bitmap from those settings.
                _splashParam.Image.Dispose();
                base.Dispose(false);
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Creates and shows the splash screen
        /// </summary>
        /// <param name="frame">Displayed frame</param>
        /// <remarks>This method returns immediately, since the splash screen is
        /// created and displayed on a standalone thread.</remarks>
        public static void StartSplash(IFrame frame)
        {
            // Only this overload sets transparency on, with black as the key; the flag is static
            // and stays set for later calls.
            _nottransparent = true;
            StartSplash(frame, Color.Black);
        }

        /// <summary>
        /// Creates and shows the splash screen
        /// </summary>
        /// <param name="frame">Displayed frame</param>
        /// <param name="transparentColor">Color of the splash image background that should be made transparent</param>
        /// <remarks>This method returns immediately, since the splash screen is
        /// created and displayed on a standalone thread.</remarks>
        public static void StartSplash(IFrame frame, Color transparentColor)
        {
            // Without a frame, settings or image no splash is started and the call does nothing.
            if (frame != null && frame.AppSettings != null && frame.AppSettings.SplashImage != null)
            {
                StartSplash(new SplashParam(frame.AppSettings.SplashImage, transparentColor));
            }
        }

        /// <summary>
        /// Creates and shows the splash screen
        /// </summary>
        /// <param name="param">Displayed image and color</param>
        private static void StartSplash(SplashParam param)
        {
            // The form runs its own message loop on a separate thread, so this method returns at
            // once.
            _instanceCaller = new Thread(SplashFormThread);
            _instanceCaller.Start(param);
        }

        /// <summary>
        /// Closes the splash screen. This function may be called from any thread.
        /// </summary>
        public static void CloseSplash()
        {
            try
            {
                if (_instance != null)
                {
                    // Closed on the splash thread, whose message loop owns the form once it is shown.
                    if (_instance.IsHandleCreated)
                        _instance.Invoke(new MethodInvoker(_instance.Close));
                    else
                        _instance.Close();
                    // Close, dispose and clearing happen in this order; any exception, for example
                    // from a cross-thread close, is swallowed.
                    _instance.Dispose(true);
                    _instance = null;
                }

                if (_instanceCaller != null)
                {
                    // The thread ends by itself once the form is closed. Aborting a thread that still runs a
                    // message loop makes Mono tear down the other windows as well, so the abort only ends a
                    // thread that did not finish within a short wait.
                    if (!_instanceCaller.Join(2000))
                    {
                        _instanceCaller.Abort();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the splash screen form and shows it on a standalone thread.
        /// </summary>
        /// <param name="param">Grouped splash screen parameters.</param>
        private static void SplashFormThread(object param)
        {
            try
            {
                _instance = new FormSplash((SplashParam)param);

                // ShowDialog blocks this thread until the form is closed by CloseSplash or the
                // Escape key.
                _instance.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the splash screen image
        /// </summary>
        /// <param name="e">PaintEventArgs of OnPaint</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_splashParam.Image != null)
            {
                e.Graphics.DrawImage(_splashParam.Image, 0, 0);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Traps escape key
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the splash early; CloseSplash stays safe to call afterwards
                // because its errors are swallowed.
                Close();
            }
        }

        /// <summary>
        /// Initialize the form.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 264);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormSplash";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Splash";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
