/*
 * Shows a picture from a file or stream in a WinForms control and lets the user rotate, zoom and
 * pan it. ShowPreview resets the shared state and copies the decoded image into _originalImage. It
 * then computes a fitting zoom and selects the rotation for the given orientation, and the
 * rotation handler rebuilds _workingImage from the original. Every redraw goes through
 * GeneratePicture, which passes _workingImage, the slider percent and _lastOffset to ResizeImage
 * and shows the result. The mouse wheel, slider release and picture-box mouse buttons change the
 * zoom or the pan and then redraw.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
	public class PicturePreviewControl : BaseUserControl
	{
		/// <summary>
		/// Bitmap copy of the decoded image, never rotated. It is null while no image is shown, and
		/// every rotation or reset starts again from it.
		/// </summary>
		private Image _originalImage;
		/// <summary>
		/// The original with the selected rotation applied. It is the source that GeneratePicture
		/// scales.
		/// </summary>
		private Image _workingImage;
		/// <summary>
		/// Pan offset in scaled pixels, used by ResizeImage as the drawing origin. A left-button
		/// release adds to it; the wheel, other buttons and a new image reset it to zero.
		/// </summary>
		private Point _lastOffset = new Point(0, 0);
		/// <summary>
		/// Mouse position at the last button press on the picture. PreviewPictureBox_MouseUp
		/// subtracts it from the release position to get the drag distance.
		/// </summary>
		private Point _moveBeginPos;

		#region Constructors

		/// <summary>
		/// Starts with rotation and zoom disabled until ShowPreview loads an image.
		/// </summary>
		public PicturePreviewControl()
		{
			InitializeComponent();
			RotationComboBox.Enabled = false;
			ZoomTrackBar.Enabled = false;
			// Refills the rotation list from resources, replacing the designer's fixed items.
			SetCultureTexts(null, EventArgs.Empty);
			// InitializeComponent does not wire the wheel, so it is subscribed here.
			PreviewPictureBox.MouseWheel += OnMouseWheel;
		}

		/// <summary>
		/// Only this constructor follows later language changes.
		/// </summary>
		public PicturePreviewControl(Frame frame)
			: base(frame, ListType.Picture)
		{
			InitializeComponent();
			RotationComboBox.Enabled = false;
			ZoomTrackBar.Enabled = false;
			SetCultureTexts(null, EventArgs.Empty);
			frame.CultureChanged += SetCultureTexts;
			PreviewPictureBox.MouseWheel += OnMouseWheel;
		}

		#endregion

		#region UI events

		/// <summary>
		/// Besides user choices, this also runs when ShowPreview or a non-left mouse release sets
		/// SelectedIndex in code, as long as the index actually changes.
		/// </summary>
		private void RotationComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			RotateFlipType type;
			// These indexes must match the item order added in SetCultureTexts.
			switch (RotationComboBox.SelectedIndex)
			{
				case 1:
					type = RotateFlipType.Rotate180FlipNone;
					break;
				case 2:
					type = RotateFlipType.Rotate90FlipNone;
					break;
				case 3:
					type = RotateFlipType.Rotate270FlipNone;
					break;
				default:
					type = RotateFlipType.RotateNoneFlipNone;
					break;
			}
			if (type == RotateFlipType.RotateNoneFlipNone)
			{
				if (_originalImage != null)
				{
                    _workingImage = new Bitmap(_originalImage);
				}
			}
			else
			{
				if (_originalImage != null)
				{
					// Each rotation starts from a fresh copy of the original, so repeated choices
					// do not add up.
					_workingImage = new Bitmap(_originalImage);
				}
				// RotateFlip changes the bitmap in place, so _workingImage must be a copy and
				// never _originalImage itself.
				_workingImage.RotateFlip(type);
			}
			// Redraws with the current zoom and pan, which are kept across rotations.
			GeneratePicture();
		}

		/// <summary>
		/// InitializeComponent wires this empty handler to the picture box MouseEnter and the group
		/// box MouseHover, so neither event does anything.
		/// </summary>
		private void PreviewPictureBox_MouseEnter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Steps the slider by 5 and clamps to its range, since assigning a value outside
		/// Minimum..Maximum throws. Resets the pan because the offset is in scaled pixels.
		/// </summary>
		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			try
			{
				// A negative delta is the wheel rolling toward the user. For example, value 3
				// zooming out goes to Minimum 1, and value 97 zooming in with maximum 100 goes to
				// 100.
				if (e.Delta < 0)
				{
					//Zoom out
					if (ZoomTrackBar.Value > 5)
					{
						ZoomTrackBar.Value = ZoomTrackBar.Value - 5;
					}
					else
					{
						ZoomTrackBar.Value = ZoomTrackBar.Minimum;
					}
				}
				else
				{
					//Zoom in
					if (ZoomTrackBar.Maximum - ZoomTrackBar.Value > 5)
					{
						ZoomTrackBar.Value = ZoomTrackBar.Value + 5;
					}
					else
					{
						ZoomTrackBar.Value = ZoomTrackBar.Maximum;
					}
				}
				_lastOffset = new Point(0, 0);
				_moveBeginPos = new Point(0, 0);
				GeneratePicture();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Warning, ex);
			}
		}

		#endregion

		#region Picture work functions

		/// <summary>
		/// Both ratios reduce to zoom / 100, so the result is scaled uniformly. For example, zoom
		/// 50 turns 4000x3000 into 2000x1500. Zero zoom or a null source returns the source
		/// unchanged.
		/// </summary>
		private static Image ResizeImage(Image source, ushort zoom, Point offset)
		{
			if (source == null || zoom == 0)
			{
				return source;
			}
			int sourceWidth = source.Width;
			int sourceHeight = source.Height;
			float percent1 = ((float)source.Width * (float)zoom / 100) / sourceWidth;
			float percent2 = ((float)source.Height * (float)zoom / 100) / sourceHeight;
			float percent = percent2 < percent1 ? percent2 : percent1;
			// The cast truncates, so 4001 at 50 gives 2000.5 and becomes 2000.
			int newWidth = (int)(sourceWidth * percent);
			int newHeight = (int)(sourceHeight * percent);
			// Assumes 32 bytes per pixel of the result. If that exceeds the reported free memory,
			// the unscaled source is shown instead.
			if (32L * newWidth * newHeight < GetAvailableMemory())
			{
                // Each call that gets here returns a new bitmap, and GeneratePicture disposes the
                // one it replaces.
                Bitmap dest = new Bitmap(newWidth, newHeight);
				using (Graphics g = Graphics.FromImage(dest))
				{
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					// The offset shifts the drawing inside a bitmap of the scaled size, so
					// panned-away areas are cut off rather than growing the canvas.
					g.DrawImage(source, offset.X, offset.Y, newWidth, newHeight);
				}
				return dest;
			}
			return source;
		}

		/// <summary>
		/// Reads the "Available Bytes" counter of the "Memory" category and turns its float sample
		/// into a long.
		/// </summary>
		private static long GetAvailableMemory()
		{
			try
			{
				using (PerformanceCounter pc = new PerformanceCounter("Memory", "Available Bytes"))
				{
					return Convert.ToInt64(pc.NextValue());
				}
			}
			catch (InvalidOperationException ex)
			{
				Trace.WriteLine(null, TraceLevel.Warning, ex);
			}
			// Used when the performance counter cannot be read. Other exceptions reach the caller.
			return 2000000000;
		}

		/// <summary>
		/// Every redraw comes here. The wait cursor shows during the rescale and is restored in
		/// finally, even when the rescale fails.
		/// </summary>
		private void GeneratePicture()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				Image previousImage = PreviewPictureBox.Image;
				PreviewPictureBox.Image = ResizeImage(_workingImage, Convert.ToUInt16(ZoomTrackBar.Value), _lastOffset);
				// The old image is disposed only if nothing still uses it. It may be the new
				// image, since ResizeImage returns its source on zero zoom or low memory, or it
				// may be the working or original image.
				if (previousImage != null && previousImage != PreviewPictureBox.Image &&
					previousImage != _workingImage && previousImage != _originalImage)
				{
					previousImage.Dispose();
				}
			}
			catch (Exception ex)
			{
				// On failure the error is logged and the picture box keeps whatever image was last
				// assigned.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Uses 32 per pixel (sizeof(int) * 8) times the scaled height and width. For example,
		/// factor 0.5 on 4000x3000 gives 32 * 1500 * 2000 = 96,000,000, and a null image gives 0.
		/// </summary>
		private static double CalculateMemorySize(Image image, double factor)
		{
			if (image == null)
			{
				return 0;
			}
			const float singleColorSize = sizeof(int)*8;
			return singleColorSize * (image.Height * factor) * (image.Width * factor);
		}

		#endregion

		#region UI functions

		/// <summary>
		/// The picture is redrawn only when the mouse is released over the slider. Keyboard changes
		/// do not redraw it.
		/// </summary>
		private void ZoomTrackBar_MouseUp(object sender, MouseEventArgs e)
		{
			GeneratePicture();
		}

		private void PreviewGroupBox_SizeChanged(object sender, EventArgs e)
		{
			// Centres the 50% label between the other two. With Left values 277 and 572 and a
			// width of 27: 147 + 13 + 277 = 437.
			Percent50Label.Left = (Percent100Label.Left - Percent1Label.Left)/2 + Percent50Label.Width/2 + Percent1Label.Left;
		}

		private void PreviewPictureBox_MouseUp(object sender, MouseEventArgs e)
		{
			// A left drag adds the mouse movement to the pan. Any other button resets pan, zoom
			// and rotation.
			if (e.Button == MouseButtons.Left)
			{
				// Press at (100,50) and release at (130,40) with offset (0,0) gives (30,-10),
				// which moves the drawing 30 right and 10 up.
				_lastOffset = new Point(_lastOffset.X + e.X - _moveBeginPos.X, _lastOffset.Y + e.Y - _moveBeginPos.Y);
			}
			else
			{
				_lastOffset = new Point(0, 0);
				_moveBeginPos = new Point(0, 0);
				ResetZoom();
				// The handler fires only if the index changes, so the redraw below shows the
				// unrotated picture either way.
				RotationComboBox.SelectedIndex = 0;
			}
			GeneratePicture();
		}

		private void PreviewPictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			// Stored for the matching MouseUp to measure the drag.
			_moveBeginPos = new Point(e.X, e.Y);
		}

		/// <summary>
		/// Fits the longer side of the unrotated original to the box. A 4000-wide photo in a
		/// 603-wide box gives round(15.075) = 15%. A photo smaller than the box raises the maximum
		/// above 100: a 300-wide photo gives 201%.
		/// </summary>
		private void ResetZoom()
		{
			if (_originalImage == null)
			{
				return;
			}
			// Landscape images fit by width. Portrait and square images fit by height.
			if (_originalImage.Width > _originalImage.Height)
			{
				int percent = (int)Math.Round((double)PreviewPictureBox.Width / _originalImage.Width * 100);
				if (PreviewPictureBox.Width < _originalImage.Width)
				{
					ZoomTrackBar.Value = percent;
				}
				else
				{
					// Maximum is set before Value so that the new Value lies inside the range.
					// TrackBar throws on out-of-range values.
					ZoomTrackBar.Maximum = percent;
					ZoomTrackBar.Value = ZoomTrackBar.Maximum;
				}
			}
			else
			{
				int percent = (int)Math.Round((double)PreviewPictureBox.Height / _originalImage.Height * 100);
				if (PreviewPictureBox.Height < _originalImage.Height)
				{
					ZoomTrackBar.Value = percent;
				}
				else
				{
					ZoomTrackBar.Maximum = percent;
					ZoomTrackBar.Value = ZoomTrackBar.Maximum;
				}
			}
		}

		/// <summary>
		/// Writes the current maximum into the right-hand label, for example "201%" after ResetZoom
		/// raised it.
		/// </summary>
		private void SetMaxZoom()
		{
			Percent100Label.Text = System.ExtensionMethods.FormatPlaceHolders("{0}%", ZoomTrackBar.Maximum);
		}


		#endregion

		#region IMultiCultureSupport Members

		/// <summary>
		/// Clears and refills the list so the rotation names follow the current language. The four
		/// items must keep this order.
		/// </summary>
		public void SetCultureTexts(object sender, EventArgs e)
		{
			PreviewGroupBox.Text = Strings.PicturePreview;
			RotationLabel.Text = System.ExtensionMethods.FormatPlaceHolders("{0}:", Strings.Rotation);
			RotationComboBox.Items.Clear();
			RotationComboBox.Items.Add(Strings.None);
			RotationComboBox.Items.Add(Strings.Rotation180);
			RotationComboBox.Items.Add(Strings.Rotation90CW);
			RotationComboBox.Items.Add(Strings.Rotation90CCW);
			ZoomLabel.Text = System.ExtensionMethods.FormatPlaceHolders("{0}:", Strings.Zoom);
		}
		#endregion

		public void ShowPreview(string downloadedFile, PhotoMediaOrientation orientation)
		{
			// A missing, empty or in-use path is treated as no image, which clears the preview.
			if (string.IsNullOrEmpty(downloadedFile) ||
				!File.Exists(downloadedFile) ||
                FileFunctions.IsFileInUse(downloadedFile))
			{
				ShowPreview((Stream)null, orientation);
				return;
			}
			// The stream closes when the overload returns. That overload copies the decoded image
			// into a new Bitmap, since an image from Image.FromStream needs its stream kept open.
			using (FileStream fileStream = new FileStream(downloadedFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
			{
				ShowPreview(fileStream, orientation);
			}
		}

		public void ShowPreview(Stream imageStream, PhotoMediaOrientation orientation)
		{
			try
			{
                // Detaches the image from the picture box before the references are dropped.
                PreviewPictureBox.Image = null;
				_originalImage = null;
				_workingImage = null;
				_lastOffset = new Point(0, 0);
				_moveBeginPos = new Point(0, 0);
				PreviewPictureBox.Cursor = Cursors.Default;
				// Selecting index 0 while the originals are null leaves the working image null, so
				// the box stays blank.
				RotationComboBox.SelectedIndex = 0;
				RotationComboBox.Enabled = false;
				// Paired with ResumeLayout in finally.
				ZoomTrackBar.SuspendLayout();
				ZoomTrackBar.Enabled = false;
				if (imageStream != null)
				{
					using (Image streamImage = Image.FromStream(imageStream))
					{
						_originalImage = new Bitmap(streamImage);
					}
					// A separate copy, so rotating it leaves _originalImage untouched.
					_workingImage = new Bitmap(_originalImage);
					PreviewPictureBox.Cursor = Cursors.NoMove2D;
					// Restores the cap of 100, because ResetZoom may have raised it for the
					// previous image. This must come before ResetZoom.
					ZoomTrackBar.Maximum = 100;
					RotationComboBox.Enabled = true;
					ZoomTrackBar.Enabled = true;
					ResetZoom();
					// Labels the maximum that ResetZoom may have just changed.
					SetMaxZoom();
					// Setting a nonzero index fires the rotation handler, which rotates and
					// redraws. The zoom was already computed from the unrotated size.
					switch (orientation)
					{
						case PhotoMediaOrientation.Turned180: //Rotate 180
							RotationComboBox.SelectedIndex = 1;
							break;
						case PhotoMediaOrientation.Turned90Anticlockwise: //Rotate 90 CCW
							RotationComboBox.SelectedIndex = 3;
							break;
						case PhotoMediaOrientation.Turned90Clockwise: //Rotate 90 CW
							RotationComboBox.SelectedIndex = 2;
							break;
						default:
							RotationComboBox.SelectedIndex = 0;
							break;
					}
					// Needed for the None case. The index was already 0, so no change event fires
					// and nothing else redraws.
					GeneratePicture();
				}
				else
				{
					RotationComboBox.Enabled = false;
					ZoomTrackBar.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				// If decoding fails, the controls stay disabled, because they are enabled only
				// after the image is copied.
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				ZoomTrackBar.ResumeLayout();
			}
		}

		/// <summary>
		/// The group box fills the control, and the picture box is anchored on all sides so it
		/// grows with it. The bottom row holds the rotation list, the zoom slider (1 to 100) and
		/// three percent labels, and only the slider's MouseUp is wired.
		/// </summary>
		private void InitializeComponent()
		{
			this.PreviewGroupBox = new System.Windows.Forms.GroupBox();
			this.Percent100Label = new System.Windows.Forms.Label();
			this.Percent50Label = new System.Windows.Forms.Label();
			this.Percent1Label = new System.Windows.Forms.Label();
			this.ZoomTrackBar = new System.Windows.Forms.TrackBar();
			this.ZoomLabel = new System.Windows.Forms.Label();
			this.RotationComboBox = new System.Windows.Forms.ComboBox();
			this.divider1 = new Evrefen.Controls.Divider();
			this.RotationLabel = new System.Windows.Forms.Label();
			this.PreviewPictureBox = new System.Windows.Forms.PictureBox();
			this.PreviewGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ZoomTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PreviewPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// PreviewGroupBox
			// 
			this.PreviewGroupBox.Controls.Add(this.Percent100Label);
			this.PreviewGroupBox.Controls.Add(this.Percent50Label);
			this.PreviewGroupBox.Controls.Add(this.Percent1Label);
			this.PreviewGroupBox.Controls.Add(this.ZoomTrackBar);
			this.PreviewGroupBox.Controls.Add(this.ZoomLabel);
			this.PreviewGroupBox.Controls.Add(this.RotationComboBox);
			this.PreviewGroupBox.Controls.Add(this.divider1);
			this.PreviewGroupBox.Controls.Add(this.RotationLabel);
			this.PreviewGroupBox.Controls.Add(this.PreviewPictureBox);
			this.PreviewGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PreviewGroupBox.ForeColor = System.Drawing.Color.White;
			this.PreviewGroupBox.Location = new System.Drawing.Point(0, 0);
			this.PreviewGroupBox.Name = "PreviewGroupBox";
			this.PreviewGroupBox.Size = new System.Drawing.Size(609, 307);
			this.PreviewGroupBox.TabIndex = 0;
			this.PreviewGroupBox.TabStop = false;
			this.PreviewGroupBox.Text = "Picture";
			this.PreviewGroupBox.SizeChanged += new System.EventHandler(this.PreviewGroupBox_SizeChanged);
			this.PreviewGroupBox.MouseHover += new System.EventHandler(this.PreviewPictureBox_MouseEnter);
			// 
			// Percent100Label
			// 
			this.Percent100Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Percent100Label.AutoSize = true;
			this.Percent100Label.ForeColor = System.Drawing.Color.White;
			this.Percent100Label.Location = new System.Drawing.Point(572, 291);
			this.Percent100Label.Name = "Percent100Label";
			this.Percent100Label.Size = new System.Drawing.Size(33, 13);
			this.Percent100Label.TabIndex = 12;
			this.Percent100Label.Text = "100%";
			// 
			// Percent50Label
			// 
			this.Percent50Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Percent50Label.AutoSize = true;
			this.Percent50Label.ForeColor = System.Drawing.Color.White;
			this.Percent50Label.Location = new System.Drawing.Point(431, 291);
			this.Percent50Label.Name = "Percent50Label";
			this.Percent50Label.Size = new System.Drawing.Size(27, 13);
			this.Percent50Label.TabIndex = 11;
			this.Percent50Label.Text = "50%";
			// 
			// Percent1Label
			// 
			this.Percent1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Percent1Label.AutoSize = true;
			this.Percent1Label.Location = new System.Drawing.Point(277, 291);
			this.Percent1Label.Name = "Percent1Label";
			this.Percent1Label.Size = new System.Drawing.Size(21, 13);
			this.Percent1Label.TabIndex = 10;
			this.Percent1Label.Text = "1%";
			// 
			// ZoomTrackBar
			// 
			this.ZoomTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ZoomTrackBar.AutoSize = false;
			this.ZoomTrackBar.LargeChange = 10;
			this.ZoomTrackBar.Location = new System.Drawing.Point(274, 261);
			this.ZoomTrackBar.Maximum = 100;
			this.ZoomTrackBar.Minimum = 1;
			this.ZoomTrackBar.Name = "ZoomTrackBar";
			this.ZoomTrackBar.Size = new System.Drawing.Size(332, 27);
			this.ZoomTrackBar.TabIndex = 9;
			this.ZoomTrackBar.TickFrequency = 10;
			this.ZoomTrackBar.Value = 1;
			this.ZoomTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZoomTrackBar_MouseUp);
			// 
			// ZoomLabel
			// 
			this.ZoomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ZoomLabel.AutoSize = true;
			this.ZoomLabel.Location = new System.Drawing.Point(231, 262);
			this.ZoomLabel.Name = "ZoomLabel";
			this.ZoomLabel.Size = new System.Drawing.Size(37, 13);
			this.ZoomLabel.TabIndex = 8;
			this.ZoomLabel.Text = "Zoom:";
			// 
			// RotationComboBox
			// 
			this.RotationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.RotationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RotationComboBox.FormattingEnabled = true;
			this.RotationComboBox.Items.AddRange(new object[] {
            "None",
            "180°",
            "90° CW",
            "90° CCW"});
			this.RotationComboBox.Location = new System.Drawing.Point(78, 259);
			this.RotationComboBox.Name = "RotationComboBox";
			this.RotationComboBox.Size = new System.Drawing.Size(121, 21);
			this.RotationComboBox.TabIndex = 5;
			this.RotationComboBox.SelectedIndexChanged += new System.EventHandler(this.RotationComboBox_SelectedIndexChanged);
			// 
			// divider1
			// 
			this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.divider1.DirectionX = Evrefen.Controls.Direction.Positive;
			this.divider1.Location = new System.Drawing.Point(3, 250);
			this.divider1.Name = "divider1";
			this.divider1.PointColor = System.Drawing.Color.DarkGray;
			this.divider1.PointSize = new System.Drawing.Size(3, 3);
			this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.divider1.Size = new System.Drawing.Size(603, 10);
			this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.divider1.TabIndex = 6;
			// 
			// RotationLabel
			// 
			this.RotationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.RotationLabel.AutoSize = true;
			this.RotationLabel.Location = new System.Drawing.Point(3, 262);
			this.RotationLabel.Name = "RotationLabel";
			this.RotationLabel.Size = new System.Drawing.Size(50, 13);
			this.RotationLabel.TabIndex = 4;
			this.RotationLabel.Text = "Rotation:";
			// 
			// PreviewPictureBox
			// 
			this.PreviewPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.PreviewPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.PreviewPictureBox.Location = new System.Drawing.Point(3, 16);
			this.PreviewPictureBox.Name = "PreviewPictureBox";
			this.PreviewPictureBox.Size = new System.Drawing.Size(603, 235);
			this.PreviewPictureBox.TabIndex = 0;
			this.PreviewPictureBox.TabStop = false;
			this.PreviewPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PreviewPictureBox_MouseDown);
			this.PreviewPictureBox.MouseEnter += new System.EventHandler(this.PreviewPictureBox_MouseEnter);
			this.PreviewPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PreviewPictureBox_MouseUp);
			// 
			// PicturePreviewControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.Controls.Add(this.PreviewGroupBox);
			this.Name = "PicturePreviewControl";
			this.Size = new System.Drawing.Size(609, 307);
			this.PreviewGroupBox.ResumeLayout(false);
			this.PreviewGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ZoomTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PreviewPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Disposes the designer component container when disposing, then defers to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;
		private GroupBox PreviewGroupBox;
		private PictureBox PreviewPictureBox;
		private ComboBox RotationComboBox;
		private Label RotationLabel;
		private Evrefen.Controls.Divider divider1;
		private Label ZoomLabel;
		/// <summary>
		/// Zoom in percent. Its Maximum starts at 100, ResetZoom may raise it for small images, and
		/// ShowPreview sets it back to 100.
		/// </summary>
		private TrackBar ZoomTrackBar;
		private Label Percent100Label;
		private Label Percent50Label;
		private Label Percent1Label;
	}
}
