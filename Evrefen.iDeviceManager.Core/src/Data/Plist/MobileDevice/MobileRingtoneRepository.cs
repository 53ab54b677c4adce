using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Claunia.PropertyList;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data.Access;

namespace Evrefen.iDeviceManager.Data.Plist.MobileDevice
{
    /// <summary>
    /// The device's ringtone list: the copy of /iTunes_Control/iTunes/Ringtones.plist that the database factory
    /// fetched (<see cref="DatabaseFile.FilePath"/>). Its "Ringtones" entry holds one entry per tone file in
    /// /iTunes_Control/Ringtones (key: the file name) with Name, GUID, Total Time (ms), PID and Protected Content.
    /// Saving and removing rewrite that copy; uploading it back is the database transfer's job.
    /// </summary>
    public sealed class MobileRingtoneRepository : IMobileRingtoneRepository
    {
        private const string RingtonesDirectory = "/iTunes_Control/Ringtones";
        private const string RingtonesKey = "Ringtones";
        private static readonly Random Random = new Random();
        private readonly DatabaseFile _databaseFile;
        private readonly ILogging _logging;

        public MobileRingtoneRepository(DatabaseFile databaseFile, ILogging logging)
        {
            _databaseFile = databaseFile;
            _logging = logging;
        }

        public Task<IReadOnlyCollection<Ringtone>> LoadAsync(CancellationToken token)
        {
            var ringtones = new List<Ringtone>();
            foreach (var entry in GetRingtones(Load()))
            {
                if (!(entry.Value is NSDictionary tone))
                {
                    continue;
                }

                ringtones.Add(new Ringtone
                {
                    Id = GetString(tone, "GUID"),
                    Title = GetString(tone, "Name"),
                    Duration = tone.TryGetValue("Total Time", out var time) && time is NSNumber ms ? TimeSpan.FromMilliseconds(ms.ToLong()) : (TimeSpan?)null,
                    FileInfo = new FileInfo { Name = entry.Key, Path = RingtonesDirectory }
                });
            }

            _logging.Debug($"MobileRingtoneRepository.LoadAsync: {ringtones.Count} ringtones in {_databaseFile}");
            return Task.FromResult<IReadOnlyCollection<Ringtone>>(ringtones.AsReadOnly());
        }

        public Task SaveAsync(Ringtone source, CancellationToken token) => SaveAsync(new[] { source }, token);

        public Task SaveAsync(IEnumerable<Ringtone> source, CancellationToken token)
        {
            var root = Load();
            var ringtones = GetRingtones(root);
            foreach (var ringtone in source)
            {
                var tone = new NSDictionary
                {
                    { "Name", new NSString(ringtone.Title ?? ringtone.FileInfo.NameWithoutExtension) },
                    { "GUID", new NSString(ringtone.Id ?? NewId()) },
                    { "Total Time", new NSNumber((long)(ringtone.Duration ?? TimeSpan.Zero).TotalMilliseconds) },
                    { "PID", new NSNumber(Random.Next()) },
                    { "Protected Content", new NSNumber(false) }
                };
                ringtones[ringtone.FileInfo.Name] = tone;
            }

            Save(root);
            return Task.CompletedTask;
        }

        public Task RemoveAsync(IEnumerable<Ringtone> source, CancellationToken token)
        {
            var root = Load();
            var ringtones = GetRingtones(root);
            foreach (var ringtone in source)
            {
                ringtones.Remove(ringtone.FileInfo.Name);
            }

            Save(root);
            return Task.CompletedTask;
        }

        private NSDictionary Load()
        {
            return File.Exists(_databaseFile.FilePath)
                ? PropertyListParser.Parse(File.ReadAllBytes(_databaseFile.FilePath)) as NSDictionary ?? new NSDictionary()
                : new NSDictionary();
        }

        private void Save(NSDictionary root)
        {
            using (var stream = new FileStream(_databaseFile.FilePath, FileMode.Create, FileAccess.Write))
            {
                PropertyListParser.SaveAsXml(root, stream);
            }
        }

        private static NSDictionary GetRingtones(NSDictionary root)
        {
            if (!(root.TryGetValue(RingtonesKey, out var value) && value is NSDictionary ringtones))
            {
                ringtones = new NSDictionary();
                root[RingtonesKey] = ringtones;
            }

            return ringtones;
        }

        private static string GetString(NSDictionary dictionary, string key)
        {
            return dictionary.TryGetValue(key, out var value) && value is NSString text ? text.Content : null;
        }

        /// <summary>
        /// A ringtone GUID as the device writes it: 16 upper-case hex digits.
        /// </summary>
        private static string NewId() => Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
    }
}
