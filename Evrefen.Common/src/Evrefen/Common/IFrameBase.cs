/*
 * Defines what a host frame exposes to shared code. It raises events when the culture changes and
 * when the main form is closing. It provides application paths, version data, file and registry
 * helpers, and the main Form. Its methods classify files, format sizes and delete files, given
 * either paths or FileInfo objects.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Update;

namespace Evrefen.Common
{
	public interface IFrameBase
	{
		#region Events
		event System.EventHandler CultureChanged;
		event FormClosingEventHandler MainFormClosing;
		#endregion


		#region Properities
		string BackupPath { get; }
		CurrentVersionData CurrentDataVersion { get; }
		string DataPath { get; }
		string ExecutablePath { get; }
		FileFunctions FileFunction { get; }
		string InternalProductName { get; }
		Version InternalProductVersion { get; }
		RegistryFunctions RegistryFunction { get; }
		string StartupPath { get; }
		Form Form { get; }
		Windows Windows { get; }
		CultureInfo CurrentCultureInfo { get; set; }
		TraceSwitch TraceSwitch {get;}
		#endregion


		#region Methods
		string GetFileType(FileInfo fileInfo);
		string GetFileType(string filePath);
		string GetFormatedFileSize(string filePath);
		string GetFormatedFileSize(FileInfo fileInfo);
		/// <summary>
		/// The long and ulong overloads accept both signed lengths, such as FileInfo.Length, and
		/// unsigned sizes without a cast.
		/// </summary>
		string GetFormatedFileSize(long fileSize);
		string GetFormatedFileSize(ulong fileSize);
		void DeleteFiles(params FileInfo[] fileInfo);
		void DeleteFiles(params string[] filePath);
		#endregion
	}
}
