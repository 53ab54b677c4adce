using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Evrefen.IDeviceManager.Media
{
    public class Interop
    {
        /// <summary>
        /// With CharSet.Auto, the wide mciSendString is bound on Windows NT systems. returnLength
        /// should not exceed returnString's capacity.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciSendString", CharSet = CharSet.Auto)]
        internal static extern int MCISendString
        (
            string command,
            StringBuilder returnString,
            int returnLength,
            IntPtr callback
        );

        [DllImport("winmm.dll", EntryPoint = "mciGetErrorString", CharSet=CharSet.Auto)]
        internal static extern int MCIGetErrorString
        (
            int errorCode,
            StringBuilder returnString,
            int returnLength
        );

        /// <summary>
        /// Both overloads return nonzero on success and zero on failure. Callers must check the
        /// result, because no exception is raised.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        static extern int PlaySound(string name, IntPtr module, uint flags);

        /// <summary>
        /// The byte[] overload needs SND_MEMORY in flags, or the buffer is read as a name string.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        static extern int PlaySound(byte[] data, IntPtr module, uint flags);

        [Flags]
        internal enum SoundFlags
        {
            /// <summary>
            /// Play synchronously (default).
            /// </summary>
            SND_SYNC = 0x0000,

            /// <summary>
            /// Play asynchronously.
            /// </summary>
            SND_ASYNC = 0x0001,

            /// <summary>
            /// Silence (!default) if sound not found.
            /// </summary>
            SND_NODEFAULT = 0x0002,

            /// <summary>
            /// Pszsound points to a memory file.
            /// </summary>
            SND_MEMORY = 0x0004,

            /// <summary>
            /// Loop the sound until next SndPlayStrSnd.
            /// </summary>
            SND_LOOP = 0x0008,

            /// <summary>
            /// Don't stop any currently playing sound.
            /// </summary>
            SND_NOSTOP = 0x0010,

            /// <summary>
            /// Don't wait if the driver if busy.
            /// </summary>
            SND_NOWAIT = 0x00002000,

            /// <summary>
            /// Name is a Windows registry alias.
            /// </summary>
            SND_ALIAS = 0x00010000,

            /// <summary>
            /// Alias is a pre-defined ID.
            /// </summary>
            SND_ALIAS_ID = 0x00110000,

            /// <summary>
            /// Name is a filename.
            /// </summary>
            SND_FILENAME = 0x00020000,

            /// <summary>
            /// Name is a resource name or atom.
            /// </summary>
            SND_RESOURCE = 0x00040004,

            /// <summary>
            /// Purge non-static events for task.
            /// </summary>
            SND_PURGE = 0x0040,

            /// <summary>
            /// Look for application specific association.
            /// </summary>
            SND_APPLICATION = 0x0080,
        };

        internal static int PlaySound(string name, SoundFlags flags)
        {
            return PlaySound(name, IntPtr.Zero, (uint)flags);
        }

        private static readonly object asyncSoundLock = new object();

        private static GCHandle asyncSoundHandle;

        internal static int PlaySound(byte[] byteStream, SoundFlags flags)
        {
            if (byteStream == null)
            {
                throw new ArgumentNullException("byteStream", "The argument 'byteStream' can not be null.");
            }

            // With SND_ASYNC the buffer stays pinned after the call, so playback can keep reading
            // it until a later sound played here replaces it.
            lock (asyncSoundLock)
            {
                GCHandle pinned = (flags & SoundFlags.SND_ASYNC) != 0
                    ? GCHandle.Alloc(byteStream, GCHandleType.Pinned)
                    : default(GCHandle);
                int result = PlaySound(byteStream, IntPtr.Zero, (uint)flags);
                if (result != 0)
                {
                    if (asyncSoundHandle.IsAllocated)
                    {
                        asyncSoundHandle.Free();
                    }

                    asyncSoundHandle = pinned;
                }
                else if (pinned.IsAllocated)
                {
                    pinned.Free();
                }

                return result;
            }
        }

        /// <summary>
        /// The whole stream is copied into memory, so the stream must be seekable and no longer
        /// than int.MaxValue bytes.
        /// </summary>
        internal static int PlaySound(Stream stream, SoundFlags flags)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "The argument 'stream' can not be null.");
            }

            var byteStream = new byte[stream.Length];

            // Read may return fewer bytes than asked, so reading repeats until the buffer is full.
            // Reading starts at zero.
            stream.Position = 0;
            int offset = 0;
            while (offset < byteStream.Length)
            {
                int read = stream.Read(byteStream, offset, byteStream.Length - offset);
                if (read <= 0)
                {
                    break;
                }

                offset += read;
            }

            return PlaySound(byteStream, flags);
        }
    }
}
