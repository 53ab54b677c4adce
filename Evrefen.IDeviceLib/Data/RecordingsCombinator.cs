/*
 * Merges local recordings with cloud recordings by matching them on exact, case-sensitive
 * FilePath; when both exist, the cloud entry is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.IDeviceLib.Data
{
    class RecordingsCombinator
    {
        internal IReadOnlyCollection<IRecording> Map(IEnumerable<IRecording> recordings, IEnumerable<IRecording> cloudRecordings)
        {
            var result = new List<IRecording>();
            if (recordings == null && cloudRecordings == null)
                return result;
            if (recordings == null)
            {
                result.AddRange(cloudRecordings);
                return result;
            }
            if (cloudRecordings == null)
            {
                result.AddRange(recordings);
                return result;
            }

            // Cloud entries go first, nulls included. A local recording is added only if no entry
            // already in the list has its path, so of two local recordings with one path, only the
            // first is kept.
            result.AddRange(cloudRecordings);

            foreach (var recording in recordings.Where(r => r != null))
            {
                if (result.Exists(r => r != null && String.Equals(r.FilePath, recording.FilePath)))
                    continue;
                result.Add(recording);
            }
            return result;
        }

        internal IRecording Map(IRecording recording, IRecording cloudRecording)
        {
            if (recording == null && cloudRecording == null)
                return null;
            if (recording == null)
                return cloudRecording;
            if (cloudRecording == null)
                return recording;
            // With equal paths the cloud recording wins; with different paths the local one is
            // returned and the cloud one is ignored.
            if (String.Equals(recording.FilePath, cloudRecording.FilePath))
                return cloudRecording;
            return recording;
        }
    }
}
