using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Evrefen.MediaToolkit.FFmpeg.Model;
using Evrefen.MediaToolkit.FFmpeg.Options;

namespace Evrefen.MediaToolkit.FFmpeg
{
    /// <summary>
    /// Runs the ffmpeg command line tool as a process. Without a path it takes ffmpeg(.exe) beside
    /// the program, else the one found on PATH.
    /// </summary>
    public sealed class Engine
    {
        private static readonly Regex DurationRegex = new Regex(@"Duration: (\d+):(\d\d):(\d\d(?:\.\d+)?)", RegexOptions.Compiled);

        private readonly string _ffmpegFilePath;

        public Engine(string ffmpegFilePath)
        {
            _ffmpegFilePath = ffmpegFilePath ?? FindFFmpeg();
        }

        /// <summary>
        /// Reads the duration of the input file into its <see cref="MediaFile.Metadata"/>.
        /// </summary>
        public async Task GetMetadataAsync(MediaFile inputFile)
        {
            // ffmpeg -i without an output prints the stream information and exits with an error
            // code, so the exit code is not checked here.
            var output = await RunAsync($" -hide_banner -i \"{inputFile.Filename}\"", false);
            var match = DurationRegex.Match(output);
            inputFile.Metadata = new Metadata
            {
                Duration = match.Success
                    ? new TimeSpan(0, int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), 0)
                      + TimeSpan.FromSeconds(double.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture))
                    : TimeSpan.Zero
            };
        }

        /// <summary>
        /// Writes the frame at <see cref="ConversionOptions.Seek"/> of the input into the output image file.
        /// </summary>
        public Task GetThumbnailAsync(MediaFile inputFile, MediaFile outputFile, ConversionOptions options)
        {
            var seek = (options?.Seek ?? TimeSpan.Zero).TotalSeconds.ToString(CultureInfo.InvariantCulture);
            return CustomCommandAsync($" -ss {seek} -i \"{inputFile.Filename}\" -vframes 1 -y \"{outputFile.Filename}\"");
        }

        /// <summary>
        /// Runs ffmpeg with the given arguments and waits until it ends; a failing run throws.
        /// </summary>
        public Task CustomCommandAsync(string ffmpegCommand)
        {
            return RunAsync(ffmpegCommand, true);
        }

        private Task<string> RunAsync(string arguments, bool checkExitCode)
        {
            return Task.Run(() =>
            {
                var startInfo = new ProcessStartInfo(_ffmpegFilePath, "-nostdin" + arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true
                };
                var error = new StringBuilder();
                using (var process = new Process { StartInfo = startInfo })
                {
                    process.ErrorDataReceived += (s, e) => { if (e.Data != null) error.AppendLine(e.Data); };
                    process.OutputDataReceived += (s, e) => { };
                    process.Start();
                    process.BeginErrorReadLine();
                    process.BeginOutputReadLine();
                    process.WaitForExit();
                    if (checkExitCode && process.ExitCode != 0)
                        throw new InvalidOperationException($"ffmpeg ended with exit code {process.ExitCode}: {error}");
                }
                return error.ToString();
            });
        }

        private static string FindFFmpeg()
        {
            foreach (var name in new[] { "ffmpeg.exe", "ffmpeg" })
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
                if (File.Exists(path))
                    return path;
            }
            return "ffmpeg";
        }
    }
}
