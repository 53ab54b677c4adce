/*
 * Frees physical memory by briefly filling it: the plugin allocates many megabyte-sized byte
 * arrays filled with 0xFF, then drops them and forces a collection. StartCleaning reads memory
 * status, runs FillMemory, then reads status again and reports how much more physical memory is
 * available. FillMemory raises OptimizeProgress as it allocates and pumps Windows messages so the
 * UI stays responsive. The shared _isCanceled flag ends the loop early, and Dispose sets it too.
 * FillMemory sets the flag false when a fill starts and back to true when it ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

using Evrefen.Common;
using Evrefen.Common.PluginBase;

using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.RAMDefrag
{
    /// <summary>
    /// Summary description for Optimize.
    /// </summary>
    [Serializable()]
    public class Optimize : ICleaning
    {

        #region Optimize Event

        /// <summary>
        /// Raised once per allocated block, on the UI thread when a handler's target needs
        /// marshalling.
        /// </summary>
        public event EventHandler<ProcessEventArgs> OptimizeProgress;

        #endregion

        /// <summary>
        /// True whenever no fill is running. FillMemory sets it false only for the duration of its
        /// loop.
        /// </summary>
        private bool _isCanceled;
        private bool _isDisposed;

        #region  Anfang Dispose

        /// <summary>
        /// Routes finalization through Dispose so the buffer is cleared even if Dispose was never
        /// called.
        /// </summary>
        ~Optimize()
        {

            this.Dispose();
        }

        /// <summary>
        /// Dispose all allocated resources
        /// </summary>
        public void Dispose()
        {

            if (this._buffer != null)
            {

                System.Array.Clear(this._buffer, 0, this._buffer.Length);
            }

            this._buffer = null;

            GC.SuppressFinalize(this);

            // Setting the flag makes a FillMemory loop that is still running stop at its next
            // iteration check.
            this.IsCanceled = true;

            this._isDisposed = true;

            WindowsAPI.ReduceAppMemory();
        }

        #endregion Dispose


        #region Optimize Event

        protected virtual void OnOptimizeProgress(ProcessEventArgs e)
        {

            EventHandler<ProcessEventArgs> resp = this.OptimizeProgress;

            if (resp != null)
            {

                // Handlers are called one at a time so each can be marshalled to its own thread.
                // Each call is wrapped in its own try, so an exception from one handler does not
                // stop the rest.
                foreach (EventHandler<ProcessEventArgs> method in resp.GetInvocationList())
                {

                    ISynchronizeInvoke syncer = method.Target as ISynchronizeInvoke;

                    try
                    {
                        // Do this if synchronized
                        if (syncer != null && syncer.InvokeRequired)
                        {

                            // Invoke blocks until the UI thread has run the handler, so progress
                            // events stay in order with the allocations.
                            syncer.Invoke(method, new object[] { this, e });
                        }
                        else // otherwise just invoke the method directly
                        {
                            method(this, e);
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        #endregion

        public Optimize()
            : base()
        {

            // The flag starts true so an idle instance reads as cancelled until a fill begins.
            this._isCanceled = true;
        }

        public Optimize(CultureInfo cultureInfo)
            : this()
        {

            if (cultureInfo != null)
            {

                this.CultureInfo = cultureInfo;
            }
        }

        #region Fill memory for optimized

        public Boolean FillMemory(Int32 availPhysMem)
        {

            return FillMemory(availPhysMem, true);
        }

        public Boolean FillMemory(UInt64 availPhysMem)
        {

            // Values above Int32.MaxValue cannot size the block array, so they are rejected before
            // the narrowing cast.
            if (availPhysMem > Int32.MaxValue)
            {

                throw new OutOfMemoryException("The free memory is to big. Please convert the memory in megabyte.");
            }

            return FillMemory((Int32)availPhysMem, true);
        }

        public Boolean FillMemory(Int32 availPhysMem, Boolean sleep)
        {

            return FillMemory(availPhysMem, sleep, 1);
        }

        public Boolean FillMemory(UInt64 availPhysMem, Boolean sleep)
        {

            if (availPhysMem > Int32.MaxValue)
            {

                throw new OutOfMemoryException("The free memory is to big. Please convert the memory in megabyte.");
            }

            return FillMemory((Int32)availPhysMem, sleep, 1);
        }

        public Boolean FillMemory(UInt64 availPhysMem, Boolean sleep, Int32 milliseconds)
        {

            if (availPhysMem > Int32.MaxValue)
            {

                throw new OutOfMemoryException("The free memory is to big. Please convert the memory in megabyte.");
            }

            return FillMemory((Int32)availPhysMem, sleep, milliseconds);
        }

        public Boolean FillMemory(Int32 availPhysMem, Boolean sleep, Int32 milliseconds)
        {

            Boolean result = false;

            Object o = new Object();

            try
            {

                lock (o)
                {

                    // Holds one reference per block so no block can be collected until the loop
                    // finishes or is cancelled. A negative count throws here, and the finally
                    // block still runs.
                    this._buffer = new object[availPhysMem];

                    this._isCanceled = false;

                    // A count of zero skips the loop entirely, and the call then returns true.
                    for (Int32 i = 0; i < availPhysMem; i++)
                    {

                        if (this._isCanceled)
                        {

                            break;
                        }

                        // Progress is scaled by integer division by 20. For example, with 4000
                        // blocks at i = 1010 the event gets 50 and 200.
                        this.OnOptimizeProgress(new ProcessEventArgs(i / 20, availPhysMem / 20, 0));

                        // Pumping messages lets UI handlers run during the loop, which is how a
                        // cancel request can set the flag mid-fill.
                        System.Windows.Forms.Application.DoEvents();

                        // Each block is 1,024,000 bytes. CreateByteArray writes every byte, so the
                        // pages are actually touched rather than only reserved.
                        this._buffer[i] = this.CreateByteArray(1024000);

                        if (sleep)
                        {

                            Thread.Sleep(milliseconds);
                        }
                    }

                    // Success means the loop reached the end without the flag being set.
                    result = !this._isCanceled;
                }
            }
            finally
            {

                if (this._buffer != null)
                {

                    System.Array.Clear(this._buffer, 0, this._buffer.Length);
                }

                this._buffer = null;

                // The buffer references were cleared just above, so this collection can reclaim
                // every block allocated by the fill.
                System.GC.Collect();

                // Restores the idle state, so a later read of IsCanceled does not depend on how
                // the fill ended.
                this.IsCanceled = true;

                WindowsAPI.ReduceAppMemory();
            }

            return result;
        }

        private byte[] CreateByteArray(Int32 capacity)
        {

            byte[] result = new byte[capacity];

            try
            {

                for (int i = 0; i < capacity; i++)
                {

                    result[i] = (Byte)0xFFu;
                }
            }
            catch (Exception ex)
            {
                // Failures while filling are only logged, and the partly filled array is still
                // returned.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }

            return result;
        }

        #endregion

        #region ICleaning Members

        public object StartCleaning(IWin32Window owner, string dataPath, params object[] additionalParams)
        {

            double memoryFreed = 0;

            ulong totalAvailableMem = 0;

            try
            {

                Trace.WriteLine(null, TraceLevel.Info, "StartCleaning Optimize ->");

                MemoryData memoryData = MemoryData.GetMemoryStatusByWMI(true);

                Trace.WriteLine(null, TraceLevel.Info, "FillMemory ->");

                // Passing false disables the per-block sleep, so the fill runs as fast as
                // allocation allows.
                Boolean result = this.FillMemory(memoryData.AvailPhysicalMem, false);

                Trace.WriteLine(null, TraceLevel.Info, "FillMemory <-");

                WindowsAPI.ReduceAppMemory();

                if (!result)
                {

                    // A cancelled fill returns a boxed double 0 and takes no second measurement.
                    return memoryFreed;
                }

                MemoryData memoryData2 = MemoryData.GetMemoryStatusByWMI(true);

                // The difference is clamped to 0 when available memory did not grow. For example,
                // 2000 before and 2600 after gives 600; with a total of 8000, memoryFreed is 7.5.
                totalAvailableMem = memoryData2.AvailPhysicalMem > memoryData.AvailPhysicalMem ? memoryData2.AvailPhysicalMem - memoryData.AvailPhysicalMem : 0UL;
                memoryFreed = ((double)totalAvailableMem / (double)memoryData2.TotalPhysicalMem) * 100;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "StartCleaning Optimize <-");
            }

            // Returns the boxed difference in available memory. If an exception was logged, this
            // is 0 or whatever was already assigned.
            return totalAvailableMem;
        }

        public void StopCleaning(IWin32Window owner, params object[] additionalParams)
        {
        }

        #region Properties

        public string Description
        {
            get { return Evrefen.RAMDefrag.Resources.strings.RAMDefragDescription; }
        }

        public Image Icon
        {
            get { return Evrefen.RAMDefrag.Resources.Plugin.memory_clean_32; }
        }

        public bool IsCanceled
        {

            get
            {

                return this._isCanceled;
            }

            set
            {

                this._isCanceled = value;
            }
        }

        public bool IsDisposed
        {

            get
            {

                return this._isDisposed;
            }
        }

        public bool IsStoppable
        {

            get
            {

                // Always false, which matches StopCleaning doing nothing. The only way to end a
                // fill early is IsCanceled or Dispose.
                return false;
            }
        }

        public string Name
        {
            get { return Evrefen.RAMDefrag.Resources.strings.RAMDefrag; }
        }

        public Version Version
        {
            // Reports the runtime's version from Environment.Version, not an assembly version.
            get { return Environment.Version; }
        }

        public Object AdditionalInfo
        {
            get;
            set;
        }

        private System.Globalization.CultureInfo CultureInfo
        {

            get
            {

                return System.Threading.Thread.CurrentThread.CurrentCulture;
            }

            // Applies the culture to both formatting and resource lookup on the calling thread.
            // The constructor sets it only when a culture is given.
            set
            {

                System.Threading.Thread.CurrentThread.CurrentCulture = value;
                System.Threading.Thread.CurrentThread.CurrentUICulture = value;
            }
        }

        /// <summary>
        /// Non-null only while FillMemory is running. Both FillMemory's finally block and Dispose
        /// clear it and set it to null.
        /// </summary>
        private object[] _buffer;

        public byte SortIndex
        {
            get
            {
                return 0;
            }
        }

        public PluginCategory PluginCategory
        {
            get { return PluginCategory.Memory; }
        }

        #endregion Properties

        #endregion ICleaning Members

    }
}
