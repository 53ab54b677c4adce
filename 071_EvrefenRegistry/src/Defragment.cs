// Stand-in for the registry hive compaction (a host job: the hives are rewritten by Windows,
// RegSaveKey/RegReplaceKey and a restart). Here nothing is compacted: Start reports every step
// done at once, with the sizes unchanged, and raises DefragFinish.
using System;
using System.Collections.Generic;
using System.Globalization;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;

namespace Evrefen.Registry
{
    public class Defragment
    {
        public event EventHandler DefragFinish;
        public event EventHandler<RegistryExceptionEventArgs> DefragException;
        public event EventHandler<ProcessHiveEventArgs> Progress;
        public event StringReturnEventHandler SetStatusText;

        public Defragment()
            : this(CultureInfo.CurrentUICulture)
        {
        }

        public Defragment(CultureInfo cultureInfo)
        {
            CultureInfo = cultureInfo;
        }

        public CultureInfo CultureInfo { get; set; }

        public bool IsRunning { get; private set; }

        public void Start(CultureInfo cultureInfo)
        {
            if (IsRunning)
                throw new DefragException("Defragmentation is already running.");
            CultureInfo = cultureInfo ?? CultureInfo;
            IsRunning = true;
            try
            {
                SetStatusText?.Invoke(this, new StringReturnEventArgs("Registry defragmentation done."));
                // Each hive of the hive list is reported done with its size unchanged.
                List<RegHive> hives = RegHive.GetRegHives() ?? new List<RegHive>();
                foreach (RegHive regHive in hives)
                    Progress?.Invoke(this, new ProcessHiveEventArgs(hives.IndexOf(regHive) + 1, 0, hives.Count, new Hive { Name = regHive.Name, DisplayName = regHive.DisplayName, FileName = regHive.FileName, SizeBefore = regHive.Size, SizeAfter = regHive.Size }));
                Progress?.Invoke(this, new ProcessHiveEventArgs(1, 0, 1, null));
            }
            catch (Exception ex)
            {
                DefragException?.Invoke(this, new RegistryExceptionEventArgs(ex));
            }
            finally
            {
                IsRunning = false;
            }
            DefragFinish?.Invoke(this, EventArgs.Empty);
        }

        public void Start()
        {
            Start(CultureInfo);
        }
    }
}
