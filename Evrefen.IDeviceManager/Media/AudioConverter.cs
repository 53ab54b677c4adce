/*
 * Converts an audio file to an AAC-coded file with the extension that OutputFormatDetailsAttribute
 * gives for the chosen output format. It goes through a temporary WAV: mp3 sources are decoded by
 * an mpg123 tool taken from the embedded resources, other sources by NAudio, and the WAV is then
 * encoded by faac, with tag fields passed along when a tag is given. The short Start overload
 * derives the destination from the source path and calls the full overload. Sources that are
 * already m4r or m4a are copied, not converted. ExtractFileFromAssembly writes each tool to the
 * temp folder, and RunEncoder runs it, deletes it and throws if its exit code is not zero.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceManager.Resources;
using ID3Lib;
using NAudio.Wave;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Media
{
	/// <summary>
	/// Convert an audio mpeg to otehr format.
	/// </summary>
	[Serializable]
	public class AudioConverter
	{
		private const string MP3_TO_WAV_DECODER = "mpg123-static.exe";
		private const string WAV_TO_M4A_ENCODER = "faac.exe";

		/// <summary>
		/// Matched case-insensitively, so ".MP3" is accepted; m4r and m4a sources are handled
		/// before this list is checked.
		/// </summary>
		private static readonly string[] supportedSourceExtensions = new[] {".mp3", ".wav", ".aac", ".aiff", ".wma"};

		/// <summary>
		/// Starts the audio converter.
		/// </summary>
		/// <param name="sourceFile">The source file.</param>
		/// <param name="outputFormat">The output format.</param>
		/// <param name="tempPath">The temp path.</param>
		/// <param name="id3Tag">The id3 tag.</param>
		/// <returns></returns>
		public string Start(string sourceFile, OutputFormat outputFormat, string tempPath, IID3 id3Tag)
		{
			if (sourceFile.IsNullOrTrimmedEmpty()) throw new ArgumentNullException("sourceFile", "The parameter 'sourceFile' can not be null.");
			if (!File.Exists(sourceFile)) throw new FileNotFoundException(Strings.FileNotFound.FormatPlaceHolders(sourceFile), sourceFile);

			var sourceExtension = Path.GetExtension(sourceFile) ?? ".mp3";
			// An m4r source is returned as it is, with no copy and no use of tempPath.
			if (sourceExtension.EndsWith("m4r", StringComparison.InvariantCultureIgnoreCase)) return sourceFile;

			if (sourceExtension.EndsWith("m4a", StringComparison.InvariantCultureIgnoreCase))
			{
				// An m4a source is copied into tempPath with the same base name and an m4r
				// extension, so "song.m4a" becomes tempPath\song.m4r, overwriting any existing
				// file.
				var destRingtone = Path.Combine(tempPath, string.Format("{0}.m4r", Path.GetFileNameWithoutExtension(sourceFile)));
				File.Copy(sourceFile, destRingtone, true);
				return destRingtone;
			}

			// A file with no extension gives an empty string here and is rejected.
			if (string.IsNullOrEmpty(sourceExtension) || Array.Exists(supportedSourceExtensions, ext => ext.Equals(sourceExtension, StringComparison.InvariantCultureIgnoreCase)) == false) throw new NotSupportedException(Strings.FileTypeNotSupported.FormatPlaceHolders(sourceExtension));

			// The source's extension text is swapped for the format's extension, so C:\music\a.mp3
			// becomes C:\music\a plus that extension, next to the source.
			var destinationFile = sourceFile.Replace(sourceExtension, OutputFormatDetailsAttribute.GetExtension(outputFormat));

			return Start(sourceFile, destinationFile, outputFormat, tempPath, id3Tag);
		}

		/// <summary>
		/// Starts the specified source file.
		/// </summary>
		/// <param name="sourceFile">The source file.</param>
		/// <param name="destinationFile">The destination file.</param>
		/// <param name="outputFormat">The output format.</param>
		/// <param name="tempPath">The temp path.</param>
		/// <param name="id3Tag">The id3 tag.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">sourceFile</exception>
		/// <exception cref="FileNotFoundException"></exception>
		/// <exception cref="System.NotSupportedException"></exception>
		public string Start(string sourceFile, string destinationFile, OutputFormat outputFormat, string tempPath, IID3 id3Tag)
		{
			if (sourceFile.IsNullOrTrimmedEmpty()) throw new ArgumentNullException("sourceFile", "The parameter 'sourceFile' can not be null.");
			if (destinationFile.IsNullOrTrimmedEmpty()) throw new ArgumentNullException("destinationFile", "The parameter 'destinationFile' can not be null.");
			if (!File.Exists(sourceFile)) throw new FileNotFoundException(string.Format(Strings.FileNotFound, sourceFile), sourceFile);

			var sourceExtension = Path.GetExtension(sourceFile) ?? ".mp3";

			if (sourceExtension.EndsWith("m4r", StringComparison.InvariantCultureIgnoreCase))
			{
				// The copy overwrites an existing destination.
				File.Copy(sourceFile, destinationFile, true);
				return destinationFile;
			}
			if (sourceExtension.EndsWith("m4a", StringComparison.InvariantCultureIgnoreCase))
			{
				// For m4a, the destination's folder and extension are ignored; only its base name
				// is kept, placed in tempPath with an m4r extension.
				destinationFile = Path.Combine(tempPath, string.Format("{0}.m4r", Path.GetFileNameWithoutExtension(destinationFile)));
				File.Copy(sourceFile, destinationFile, true);
				return destinationFile;
			}

			// Only the file name part is sanitized, and the directory is kept. The system temp
			// folder is used when the path yields no directory.
			var destinationDir = Path.GetDirectoryName(destinationFile) ?? Path.GetTempPath();
			var destinationFilename = Path.GetFileName(destinationFile);
			destinationFilename = destinationFilename.ReplaceInvalidFileCharacters();
			destinationFile = Path.Combine(destinationDir, destinationFilename);

			if (string.IsNullOrEmpty(sourceExtension) || Array.Exists(supportedSourceExtensions, ext => ext.Equals(sourceExtension, StringComparison.InvariantCultureIgnoreCase)) == false) throw new NotSupportedException(string.Format(Strings.FileTypeNotSupported, sourceExtension));

			var destinationExtension = Path.GetExtension(destinationFile);
			if (destinationExtension.IsNullOrTrimmedEmpty()) throw new FormatException(string.Format(Strings.NonFileExtension, destinationFilename));
			// A mismatched extension is replaced, so "tone.mp3" with a format whose extension is
			// ".m4r" becomes "tone.m4r" in the same folder.
			if (!destinationExtension.Equals(OutputFormatDetailsAttribute.GetExtension(outputFormat), StringComparison.InvariantCultureIgnoreCase)) destinationFile = Path.Combine(destinationDir, Path.GetFileNameWithoutExtension(destinationFilename) + OutputFormatDetailsAttribute.GetExtension(outputFormat));

			// The intermediate WAV sits beside the destination with ".wav" appended, as in
			// "tone.m4r.wav".
			var temporaryWave = destinationFile + ".wav";

			Trace.WriteLine(null, TraceLevel.Verbose, "Convert with id3 tags: {0}".FormatPlaceHolders(id3Tag != null));

			// Decode mpg to wav; the other supported formats go through NAudio's reader for their
			// extension (wave, AIFF, else Media Foundation, as for aac and wma)

			var isMpeg = sourceExtension.Equals(".mp3", StringComparison.InvariantCultureIgnoreCase);
			// The decoder is extracted only for mp3; for other sources encoder stays null and
			// startInfo is never run.
			var encoder = isMpeg ? ExtractFileFromAssembly(MP3_TO_WAV_DECODER) : null;

			// The same startInfo is reused for the encoding step, where only FileName and
			// Arguments are changed.
			var startInfo = new ProcessStartInfo
				{
					FileName = encoder,
					Arguments = string.Format(@"-w ""{0}"" ""{1}""", temporaryWave, sourceFile), // -w specify wav out and filename last. 
				};

			Trace.WriteLine(null, TraceLevel.Verbose, "Run MP3 to WAV decoding =>");
			// A non-mp3 source is read by NAudio's AudioFileReader and written as a 16-bit WAV.
			if (isMpeg)
				RunEncoder(encoder, startInfo);
			else
				using (var reader = new AudioFileReader(sourceFile))
					WaveFileWriter.CreateWaveFile16(temporaryWave, reader);
			Trace.WriteLine(null, TraceLevel.Verbose, "Run MP3 to WAV decoding <=");

			// Encode wav to m4a (aac audio coding)

			encoder = ExtractFileFromAssembly(WAV_TO_M4A_ENCODER);

			startInfo.FileName = encoder;
			if (id3Tag != null)
			{
				// Each tag value is escaped so that quotes or trailing backslashes cannot end its
				// quoted argument early; the disc is always "1".
				startInfo.Arguments = string.Format(@"""{0}"" -s -w -o ""{1}"" --disc ""1"" --artist ""{2}"" --title ""{3}"" --genre ""{4}"" --album ""{5}"" --track ""{6}"" --year ""{7}""", temporaryWave, destinationFile, EscapeArgument(id3Tag.Artist), EscapeArgument(id3Tag.Title), EscapeArgument(id3Tag.Genre), EscapeArgument(id3Tag.Album), EscapeArgument(id3Tag.TrackNumber), EscapeArgument(id3Tag.Year));
			}
			else startInfo.Arguments = string.Format(@"""{0}"" -s -w -o ""{1}""", temporaryWave, destinationFile);

			Trace.WriteLine(null, TraceLevel.Verbose, "Run WAV to M4A encoding =>");
			RunEncoder(encoder, startInfo);
			Trace.WriteLine(null, TraceLevel.Verbose, "Run WAV to M4A encoding <=");

			var wavfile = new FileInfo(temporaryWave);
			// A failed delete of the WAV is only traced, and the destination path is still
			// returned.
			if (wavfile.Exists)
			{
				try
				{
					wavfile.Delete();
				}
				catch (UnauthorizedAccessException ex)
				{
					Trace.WriteLine(null, TraceLevel.Info, ex);
				}
				catch (IOException ex)
				{
					Trace.WriteLine(null, TraceLevel.Info, ex);
				}
			}
			return destinationFile;
		}

		/// <summary>
		/// Applies Windows command-line quoting rules for text inside double quotes. Backslashes
		/// before a quote are doubled and the quote is escaped, so say "hi" becomes say \"hi\".
		/// Trailing backslashes are doubled, so dir\ becomes dir\\. A null value becomes an empty
		/// string.
		/// </summary>
		private static string EscapeArgument(object value)
		{
			var text = Convert.ToString(value);
			if (string.IsNullOrEmpty(text)) return text;
			text = Regex.Replace(text, @"(\\*)""", @"$1$1\""");
			return Regex.Replace(text, @"(\\+)$", "$1$1");
		}

		/// <summary>
		/// Returns the temp-folder path of the tool. Running copies are killed first, then any old
		/// file is deleted, and the embedded resource is written fresh.
		/// </summary>
		private string ExtractFileFromAssembly(string resourceFile)
		{
			string filename = null;

			try
			{
				// Kill running processes

				var processes = Processing.GetProcesses(resourceFile);
				// The lookup is retried with the name without its extension when the full name
				// finds nothing.
				if (processes == null || processes.Length == 0) processes = Processing.GetProcesses(Path.GetFileNameWithoutExtension(resourceFile));
				if (processes != null && processes.Length != 0)
				{
					foreach (var process in processes)
					{
						try
						{
							process.Kill();
						}
						catch (Exception ex)
						{
							Trace.WriteLine(null, TraceLevel.Verbose, ex);
						}
					}
				}

				// Delete old file if any.

				filename = Path.Combine(Path.GetTempPath(), resourceFile);
				var fileInfo = new FileInfo(filename);
				if (fileInfo.Exists)
				{
					try
					{
						fileInfo.Delete();
					}
					catch (UnauthorizedAccessException ex)
					{
						Trace.WriteLine(null, TraceLevel.Info, ex);
						// If the old file cannot be deleted, its path is returned and that file is
						// used as it is.
						return filename;
					}
					catch (IOException ex)
					{
						Trace.WriteLine(null, TraceLevel.Info, ex);
						return filename;
					}
				}
				Thread.Sleep(100);

				// Write new file

				using (var fileStream = Assembly.GetAssembly(GetType()).GetManifestResourceStream("Evrefen.IDeviceManager.Resources." + resourceFile))
				{
					// When the resource is missing, the path is still returned, but nothing is
					// written to it.
					if (fileStream == null || !fileStream.CanRead) return filename;
					using (var fileWriteStream = new FileStream(filename, FileMode.Create))
					{
						fileWriteStream.Seek(0, SeekOrigin.Begin);
						fileStream.Seek(0, SeekOrigin.Begin);
						// Copies Length bytes one at a time, which depends on the resource stream
						// reporting its length.
						for (var index = 0; index < fileStream.Length; index++)
						{
							fileWriteStream.WriteByte((byte)fileStream.ReadByte());
						}
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
				// After any other failure, null is returned unless a file already exists at the
				// path.
				if (!File.Exists(filename)) filename = null;
			}

			return filename;
		}

		/// <summary>
		/// Runs the tool hidden with its output redirected, which needs UseShellExecute set to
		/// false. It then deletes the executable at startInfo.FileName whether or not the run
		/// succeeded.
		/// </summary>
		private void RunEncoder(string encoder, ProcessStartInfo startInfo)
		{
			if (encoder == null) throw new ArgumentNullException("encoder");
			if (startInfo == null) throw new ArgumentNullException("startInfo");

			startInfo.CreateNoWindow = true;
			startInfo.ErrorDialog = true;
			startInfo.RedirectStandardOutput = true;
			startInfo.RedirectStandardError = true;
			startInfo.UseShellExecute = false;

			var succeeded = false;
			// If no process is started, succeeded stays false, so the method throws after the
			// cleanup below.
			var process = Processing.ProgramStart(startInfo);
			if (process != null)
			{
				// Both streams are read to the end before WaitForExit; waiting first could block
				// if the tool fills an output pipe. Standard error is read on a separate thread
				// while standard output is read here.
				string standardError = null;
				var errorReader = new Thread(() => standardError = process.StandardError.ReadToEnd());
				errorReader.Start();
				var standardOut = process.StandardOutput.ReadToEnd();
				errorReader.Join();

				Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Convert Error Output: {0}", standardError));
				Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Convert Standard Output: {0}", standardOut));

				process.WaitForExit();
				// Success depends only on a zero exit code.
				succeeded = process.ExitCode == 0;

				// Any text on standard error is logged as an error, but that text alone neither
				// throws nor returns a failure.
				if (!string.IsNullOrEmpty(standardError))
				{
					Trace.WriteLine(null, TraceLevel.Error, "Encoder output error: " + standardError);
				}

				try
				{
					if (!process.HasExited) process.Kill();
				}
				catch (Exception ex)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, ex);
				}
			}

			// The tool is deleted after every run, so each later use must extract it again.
			var file = new FileInfo(startInfo.FileName);
			if (file.Exists)
			{
				try
				{
					file.Delete();
				}
				catch (UnauthorizedAccessException ex)
				{
					Trace.WriteLine(null, TraceLevel.Info, ex);
				}
				catch (IOException ex)
				{
					Trace.WriteLine(null, TraceLevel.Info, ex);
				}
			}
			// The failure is raised only after the executable has been removed.
			if (!succeeded) throw new InvalidOperationException(string.Format("The encoder '{0}' failed.", Path.GetFileName(encoder)));
		}
	}
}
