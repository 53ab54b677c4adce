using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Evrefen.IPhoneExplorer.Media
{
    public class Interop
    {
        [DllImport(@"winmm.dll", EntryPoint = "mciSendString", CharSet = CharSet.Auto)]
        internal static extern int MCISendString(string command, StringBuilder returnString, int returnLength, IntPtr callback);

        [DllImport(@"winmm.dll", EntryPoint = "mciGetErrorString", CharSet = CharSet.Auto)]
        internal static extern int MCIGetErrorString(int errorCode, StringBuilder returnString, int returnLength);

        // Keeps the buffer of the sound currently playing asynchronously pinned in place.
        private static GCHandle playingSound;
        private static readonly object playingSoundLock = new object();

        /// <summary>
        /// Takes a file name, alias or resource name, depending on the flags passed.
        /// </summary>
        [DllImport(@"winmm.dll", CharSet = CharSet.Auto)]
        static extern int PlaySound(string name, IntPtr module, uint flags);

        /// <summary>
        /// Takes a WAV image held in memory and is used together with SND_MEMORY.
        /// </summary>
        [DllImport(@"winmm.dll", CharSet = CharSet.Auto)]
        static extern int PlaySound(byte[] data, IntPtr module, uint flags);

        /// <summary>
        /// Play a sound by its name
        /// </summary>
        /// <param name="name">The file name, alias or resource name of the sound</param>
        /// <param name="flags">combination of sound flags</param>
        /// <returns>Non meaningful value</returns>
        /// <remarks>Plays a sound specified by the given name. </remarks>
        internal static int PlaySound(string name, SoundFlags flags)
        {
            // A null module handle means SND_RESOURCE names are looked up in the current
            // executable.
            return PlaySound(name, IntPtr.Zero, (uint)flags);
        }

        /// <summary>
        /// Play a sound using a byte stream
        /// </summary>
        /// <param name="byteStream">The byte stream containing the sound</param>
        /// <param name="flags">combination of sound flags</param>
        /// <returns>Non meaningful value</returns>
        /// <remarks>Plays a sound specified by the given WAV image. </remarks>
        internal static int PlaySound(byte[] byteStream, SoundFlags flags)
        {
            if (byteStream == null)
                throw new ArgumentNullException("byteStream", "The argument 'byteStream' can not be null.");

            // With SND_MEMORY set, winmm reads the array as an in-memory WAV image; without it the
            // bytes are taken as a name.
            lock (playingSoundLock)
            {
                GCHandle handle = GCHandle.Alloc(byteStream, GCHandleType.Pinned);
                int result = PlaySound(byteStream, IntPtr.Zero, (uint)flags);
                if (result != 0)
                {
                    if (playingSound.IsAllocated)
                        playingSound.Free();
                    if ((flags & SoundFlags.SND_ASYNC) != 0)
                    {
                        playingSound = handle;
                        return result;
                    }
                }
                handle.Free();
                return result;
            }
        }

        /// <summary>
        /// Play a sound using a byte stream
        /// </summary>
        /// <param name="stream">The stream containing the sound</param>
        /// <param name="flags">combination of sound flags</param>
        /// <returns>Non meaningful value</returns>
        /// <remarks>Plays a sound specified by the given WAV image. </remarks>
        internal static int PlaySound(Stream stream, SoundFlags flags)
        {
            if (stream == null)
                throw new ArgumentNullException("stream", "The argument 'stream' can not be null.");

            // Read loops over stream.Length, so the stream must report a length and be positioned
            // at its start; a non-seekable stream throws here.
            byte[] soundData = new byte[stream.Length];
            // The count from a single Read call is not checked, so a stream that returns fewer
            // bytes leaves the tail of the buffer as zeros.
            stream.Read(soundData, 0, (int)stream.Length);
            return PlaySound(soundData, flags);
        }

        [Flags]
        internal enum SoundFlags
        {
            /// <summary>
            /// Zero, so a HasFlag check for it is always true; test for the absence of SND_ASYNC
            /// instead.
            /// </summary>
            SND_SYNC = 0x0000,  // play synchronously (default)
            SND_ASYNC = 0x0001,  // play asynchronously
            SND_NODEFAULT = 0x0002,  // silence (!default) if sound not found
            SND_MEMORY = 0x0004,  // pszSound points to a memory file
            SND_LOOP = 0x0008,  // loop the sound until next sndPlaySound
            SND_NOSTOP = 0x0010,  // don't stop any currently playing sound
            SND_NOWAIT = 0x00002000, // don't wait if the driver is busy
            SND_ALIAS = 0x00010000, // name is a registry alias
            /// <summary>
            /// This value contains the SND_ALIAS bit 0x00010000 as well.
            /// </summary>
            SND_ALIAS_ID = 0x00110000, // alias is a predefined ID
            SND_FILENAME = 0x00020000, // name is file name
            /// <summary>
            /// This value already contains the SND_MEMORY bit 0x0004, so testing for memory mode
            /// with a bitwise AND also matches resource playback.
            /// </summary>
            SND_RESOURCE = 0x00040004, // name is resource name or atom
            SND_PURGE = 0x0040,  // purge non-static events for task
            SND_APPLICATION = 0x0080  // look for application specific association
        }
    }
}
