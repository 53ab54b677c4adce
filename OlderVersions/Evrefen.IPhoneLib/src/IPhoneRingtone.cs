namespace Evrefen.IPhoneLib
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using ID3Lib;
	using Evrefen.Common;
	using Evrefen.Serialization;

	/// <summary>
	/// iPhone ringtone / iPhone Klingelton
	/// </summary>
	[Serializable]
	public class IPhoneRingtone : IID3
	{
		#region Properties

		private IPhoneManager IPhoneManager { get; set; }
		/// <summary>
		/// File name / Dateiname
		/// </summary>
		public String FileName { get; set; }
		/// <summary>
		/// For Unique / Zur Eindeutigkeit
		/// </summary>
		public String GUID { get; set; }
		/// <summary>
		/// (ID3 tag 2.3.0 standard only - ID3v1 not supported)
		/// </summary>
		public byte? TrackNumber { get; set; }
		/// <summary>
		/// Song Title / Song Titel
		/// </summary>
		public String Title { get; set; }
		/// <summary>
		/// Metadata string representing song’s artist information.
		/// </summary>
		public String Artist { get; set; }
		/// <summary>
		/// Gets or sets a value indicating the band, orchestra, accompaniment or album on which the track was recorded.
		/// </summary>
		public String AlbumArtist { get; set; }
		/// <summary>
		/// Associated Album / Dazugehörendes Album
		/// </summary>
		public String Album { get; set; }
		/// <summary>
		/// Genre des Liedes
		/// </summary>
		public String Genre { get; set; }
		/// <summary>
		/// Release Year as Integer / Erscheinungsjahr als Zahl
		/// </summary>
		public int? Year { get; set; }
		/// <summary>
		/// Track duration / Liedged Dauer
		/// </summary>
		public TimeSpan? TotalTime_Milliseconds { get; set; }
		/// <summary>
		/// Gets or sets the value of the Comment Tag
		/// </summary>
		public String Comment { get; set; }
		/// <summary>
		/// Gets the RingtoneOnIPhone variable
		/// </summary>
		private String RingtoneOnIPhone
		{
			get
			{
				// The first entry returned by GetRingtonesDir is used as the device folder; "/" is
				// used because device paths are not Windows paths.
				return String.Format("{0}/{1}", IPhoneDirectories.GetRingtonesDir(this.IPhoneManager)[0], this.FileName);
			}
		}
		#endregion Properties

		public IPhoneRingtone(IPhoneManager iPhoneManager)
		{
			if (iPhoneManager == null) { throw new ArgumentNullException("iPhoneManager", @"The parameter 'iPhoneManager' can not be null."); }
			this.IPhoneManager = iPhoneManager;
			// The first 16 of 32 hex digits of a new Guid, upper-cased, for example
			// "3F2A9C0B1D4E5F60".
			this.GUID = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper();
		}

		#region Save/Delete

		/// <summary>
		/// SaveProgress event
		/// </summary>
		public event EventHandler<EventArgs<String, ProgressEventArgs>> SaveProgress;
		/// <summary>
		/// SaveProgressE vent
		/// </summary>
		/// <param name="e">e</param>
		protected virtual void OnSaveProgress(EventArgs<String, ProgressEventArgs> e)
		{ if (this.SaveProgress != null) { this.SaveProgress(this, e); } }
		/// <summary>
		/// Save Progress
		/// </summary>
		/// <param name="filaName">Fila name</param>
		/// <param name="e">ProgressEventArgs</param>
		private void InternalSaveProgress(String filaName, ProgressEventArgs e)
		{ this.OnSaveProgress(new EventArgs<String, ProgressEventArgs>(filaName, e)); }

		/// <summary>
		/// Save the new file to iPhone
		/// </summary>
		/// <param name="device">iPhone</param>
		/// <param name="sourceRingtoneFile">Source filepath</param>
		/// <returns>Return true if succeeded, false if not</returns>
		public Boolean Save(IPhoneManager device, String sourceRingtoneFile)
		{
			if (!File.Exists(sourceRingtoneFile)) { throw new FileNotFoundException($@"The file '{ sourceRingtoneFile }' does not exists.", sourceRingtoneFile); }

			// The file is uploaded through the device argument, but the ringtone list is read from
			// this instance's manager, so both should be the same phone.
			var result = device.Upload(sourceRingtoneFile, this.RingtoneOnIPhone, DateTime.Now, this.InternalSaveProgress);
			if (result)
			{
				var plistFile = PlistFile.Read(this.IPhoneManager);
				// The ringtone list is changed only after a successful upload; a failed upload
				// returns false and leaves the list untouched.
				return plistFile.AddRingtone(this, true);
			}
			return false;
		}
		/// <summary>
		/// Delete Ringtone / Klingelton löschen
		/// </summary>
		/// <returns>True = deleted, False = not</returns>
		public Boolean Delete()
		{
			if (this.FileName.IsNullOrTrimmedEmpty()) { throw new NullReferenceException($@"The property 'FileName' can not be null."); }

			// The file is deleted before the list entry is removed; a missing file throws instead
			// of returning false.
			if (this.IPhoneManager.Exists(this.RingtoneOnIPhone))
			{
				this.IPhoneManager.DeleteFile(this.RingtoneOnIPhone);
				var plistFile = PlistFile.Read(this.IPhoneManager);
				return plistFile.RemoveRingtone(this.RingtoneOnIPhone, true);
			}
			else
			{
				throw new FileNotFoundException($@"The physical file '{ this.RingtoneOnIPhone }' does not exists on device.", this.RingtoneOnIPhone);
			}
		}
		/// <summary>
		/// Delete Ringtone / Klingelton löschen
		/// </summary>
		/// <param name="iPhoneManager">Device</param>
		/// <param name="fileName">FileName</param>
		/// <returns>True = deleted, False = not</returns>
		public static Boolean Delete(IPhoneManager iPhoneManager, String fileName)
		{
			if (iPhoneManager == null) { throw new ArgumentNullException("iPhoneManager", @"The argument 'iPhoneManager' can not be null."); }
			if (fileName.IsNullOrTrimmedEmpty()) { throw new ArgumentNullException("fileName", "The argument 'fileName' can not be null."); }
			IPhoneRingtone ringtone = new IPhoneRingtone(iPhoneManager) { FileName = fileName };
			return ringtone.Delete();
		}
		#endregion Make/Delete
	}
}
