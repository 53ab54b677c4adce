/*
 * Converts an audio file to a requested output format by writing an embedded encoder executable to
 * the temp folder, running it as a hidden child process, and deleting the executable afterwards.
 * The first Start checks the source and builds a destination name from the source path, then hands
 * over to the second Start. That method cleans the destination name, makes its extension match the
 * output format, calls ExtractEncoder and runs the encoder with input, output and encoder-name
 * arguments. Sources ending in m4r or m4a skip the encoder and are only returned or copied, and
 * id3Tag only changes a trace message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using Evrefen.Common;
using Evrefen.IPhoneExplorer.Resources;

using ID3Lib;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Media
{
    [Serializable]
    public class AudioConverter
    {        
        /// <summary>
        /// Checked case-insensitively against the source extension only after the m4r and m4a
        /// shortcuts, so those two never reach it. Any other extension throws
        /// NotSupportedException.
        /// </summary>
        private static readonly string[] supportedSourceExtensions = { ".mp3", ".wav", ".aac", ".aiff", ".wma" };

        /// <summary>
        /// One name serves three purposes: the embedded resource lookup, the file name of the copy
        /// in the temp folder, and the process search that kills running instances.
        /// </summary>
        private const string ENCODER = "iTunesEncode.exe";

        public string Start(string sourceFile, OutputFormat outputFormat, string tempPath, IID3 id3Tag)
        {
            if (sourceFile.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException(@"sourceFile", @"The parameter 'sourceFile' can not be null.");

            if (!File.Exists(sourceFile))
                throw new FileNotFoundException(Strings.FileNotFound.FormatPlaceHolders(sourceFile), sourceFile);

            // The extension keeps its leading dot and original case. For example "tone.MP3" gives
            // ".MP3", which still passes the case-insensitive whitelist below.
            string sourceExtension = Path.GetExtension(sourceFile) ?? @".mp3";
            if (sourceExtension.EndsWith(@"m4r", StringComparison.InvariantCultureIgnoreCase))
            {
                // An m4r source is returned as is, without copying or encoding.
                return sourceFile;
            }
            else if (sourceExtension.EndsWith(@"m4a", StringComparison.InvariantCultureIgnoreCase))
            {
                // For example "C:\a\tone.m4a" with tempPath "C:\t" becomes "C:\t\tone.m4r". Any
                // existing file of that name is overwritten.
                var destinationFile = Path.Combine(tempPath, string.Format("{0}.m4r", Path.GetFileNameWithoutExtension(sourceFile)));
                File.Copy(sourceFile, destinationFile, true);
                return destinationFile;
            }

            if (string.IsNullOrEmpty(sourceExtension) || Array.Exists(supportedSourceExtensions, (ext) => ext.Equals(sourceExtension, StringComparison.InvariantCultureIgnoreCase)) == false)
                throw new NotSupportedException(Strings.FileTypeNotSupported.FormatPlaceHolders(sourceExtension));

            // string.Replace swaps every occurrence of the extension text in the path, not only
            // the trailing one. The result keeps the source folder and takes the output format's
            // extension.
            string destinationFileName = sourceFile.Replace(sourceExtension, OutputFormatDetailsAttribute.GetExtension(outputFormat));
            return Start(sourceFile, destinationFileName, outputFormat, tempPath, id3Tag);
        }

        public string Start(string sourceFile, string destinationFile, OutputFormat outputFormat, string tempPath, IID3 id3Tag)
        {
            if (sourceFile.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException(@"sourceFile", @"The parameter 'sourceFile' can not be null.");
            
            if (destinationFile.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException(@"destinationFile", @"The parameter 'destinationFile' can not be null.");

            if (!File.Exists(sourceFile))
                throw new FileNotFoundException(string.Format(Strings.FileNotFound, sourceFile), sourceFile);

            string sourceExtension = Path.GetExtension(sourceFile) ?? @".mp3";
            if (sourceExtension.EndsWith(@"m4r", StringComparison.InvariantCultureIgnoreCase))
            {
                // The m4r file is copied to the caller's destination, overwriting it.
                File.Copy(sourceFile, destinationFile, true);
                return destinationFile;
            }
            else if (sourceExtension.EndsWith(@"m4a", StringComparison.InvariantCultureIgnoreCase))
            {
                // The caller's folder and extension are ignored here. Only the destination's base
                // name is kept, placed in tempPath with an m4r extension.
                destinationFile = Path.Combine(tempPath, string.Format("{0}.m4r", Path.GetFileNameWithoutExtension(destinationFile)));
                File.Copy(sourceFile, destinationFile, true);
                return destinationFile;
            }

            // GetDirectoryName returns null for a root path, and the desktop folder is used in
            // that case.
            string destinationPath = Path.GetDirectoryName(destinationFile) ?? Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string destinationFileName = Path.GetFileName(destinationFile);
            // Only the file-name part is cleaned, so the directory separators survive.
            destinationFileName = destinationFileName.ReplaceInvalidFileCharacters();
            destinationFile = Path.Combine(destinationPath, destinationFileName);

            if (string.IsNullOrEmpty(sourceExtension) || Array.Exists(supportedSourceExtensions, (ext) => ext.Equals(sourceExtension, StringComparison.InvariantCultureIgnoreCase)) == false)
                throw new NotSupportedException(string.Format(Strings.FileTypeNotSupported, sourceExtension));

            string extension = Path.GetExtension(destinationFile);
            if (extension.IsNullOrTrimmedEmpty())
                throw new FormatException(string.Format(Strings.NonFileExtension, destinationFileName));

            // A mismatching extension is replaced. For example "out.wav" with a format whose
            // extension is ".x" becomes "out.x" in the same folder.
            if (extension.Equals(OutputFormatDetailsAttribute.GetExtension(outputFormat), StringComparison.InvariantCultureIgnoreCase) == false)
            {
                destinationFile = Path.Combine(destinationPath, Path.GetFileNameWithoutExtension(destinationFileName) + OutputFormatDetailsAttribute.GetExtension(outputFormat));
            }

            // A null result means extraction failed with no file at the temp path, so nothing runs
            // and null is returned.
            string encoderExectventablePathAndFileName = ExtractEncoder();
            if (encoderExectventablePathAndFileName == null)
                return null;

            ProcessStartInfo processStartInfo = new ProcessStartInfo
                                                    {
                                                        FileName = encoderExectventablePathAndFileName,
                                                    };

            Trace.WriteLine(null, TraceLevel.Verbose, @"Convert with id3 tags: {0}".FormatPlaceHolders(id3Tag != null));

            // The paths are quoted so that spaces in them survive. The encoder name comes from the
            // output format's attribute.
            processStartInfo.Arguments = string.Format(@"-i ""{0}"" -o ""{1}"" -e ""{2}""",
                                         sourceFile,
                                         destinationFile,
                                         OutputFormatDetailsAttribute.GetEncoder(outputFormat));

            processStartInfo.CreateNoWindow = true;
            processStartInfo.ErrorDialog = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.RedirectStandardError = true;
            // Output can be redirected only with UseShellExecute set to false.
            processStartInfo.UseShellExecute = false;

            Process process = Processing.ProgramStart(processStartInfo);
            if (process != null)
            {
                // Stderr is read on a separate thread while stdout is read to the end, so neither
                // pipe can fill up and block both processes.
                string error = null;
                System.Threading.Thread errorReader = new System.Threading.Thread(() => error = process.StandardError.ReadToEnd());
                errorReader.Start();
                string output = process.StandardOutput.ReadToEnd();
                errorReader.Join();

                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Convert Error Output: {0}", error));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Convert Standard Output: {0}", output));

                // The wait comes only after both pipes have been read to the end.
                process.WaitForExit();
                // Encoder errors are only traced. The destination path is still returned.
                if (!string.IsNullOrEmpty(error))
                {
                    Trace.WriteLine(null, TraceLevel.Error, "Encoder output error: " + error);
                }

                try
                {
                    // Kill on a process that has already exited throws, and that exception is
                    // caught and traced at verbose level.
                    process.Kill();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, ex);
                }
            }

            // The encoder copy is removed after each run. If the delete fails, it is logged as a
            // warning, and ExtractEncoder tries to delete it again before the next run.
            FileInfo encoderExecutableFileInfo = new FileInfo(processStartInfo.FileName);
            if (encoderExecutableFileInfo.Exists)
            {
                try
                {
                    encoderExecutableFileInfo.Delete();
                }
                catch (UnauthorizedAccessException exception)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, exception);
                }
                catch (IOException exception)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, exception);
                }
            }

            // This is the path the encoder was told to write to. Whether the file exists is not
            // checked.
            return destinationFile;
        }

        /// <summary>
        /// Returns the temp-folder path of the encoder. It returns null only when an exception
        /// occurs and no file is left at that path.
        /// </summary>
        private string ExtractEncoder()
        {
            string destinationFile = null;
            try
            {   // kill all running instances of the matching process.
                // Running instances are killed so that the temp copy can be deleted and rewritten.
                Process[] processes = Processing.GetProcesses(ENCODER);
                //check again with the process name without its extension
                if (processes == null || processes.Length == 0)
                    processes = Processing.GetProcesses(Path.GetFileNameWithoutExtension(ENCODER));

                if (processes != null
                    && processes.Length > 0)
                {
                    foreach (Process process in processes)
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

                destinationFile = Path.Combine(Path.GetTempPath(), ENCODER);

                FileInfo encoderFileInfo = new FileInfo(destinationFile);
                if (encoderFileInfo.Exists)
                {
                    try
                    {
                        encoderFileInfo.Delete();
                    }
                    catch (UnauthorizedAccessException exception)
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, exception);
                        // When an old copy cannot be deleted, its path is returned and that copy
                        // is run as found.
                        return destinationFile;
                    }
                    catch (IOException exception)
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, exception);
                        return destinationFile;
                    }
                }

                System.Threading.Thread.Sleep(100);

                // The resource name is the namespace prefix followed by ENCODER.
                using (Stream stream = Assembly.GetAssembly(GetType()).GetManifestResourceStream(@"Evrefen.IPhoneExplorer.Resources." + ENCODER))
                {
                    // Without a readable resource, the path is returned without writing anything.
                    // Start then launches whatever is at that path.
                    if (stream == null || stream.CanRead == false)
                        return destinationFile;

                    // FileMode.Create truncates any file already at the path before the copy.
                    using (FileStream binaryWriter = new FileStream(destinationFile, System.IO.FileMode.Create))
                    {
                        binaryWriter.Seek(0, System.IO.SeekOrigin.Begin);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);

                        // Copies stream.Length bytes one at a time, starting from position zero of
                        // both streams.
                        for (int i = 0; i < stream.Length; i++)
                        {
                            binaryWriter.WriteByte((byte)stream.ReadByte());
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(null, TraceLevel.Error, exception);

                // A partly written file still counts as present, so its path is returned after an
                // exception.
                if (File.Exists(destinationFile) == false)
                    destinationFile = null;
            }

            return destinationFile;
        }
    }
}
