using System.Collections;
using System.Management;

namespace Evrefen.Common.WMI
{
    /// <summary>
    /// Collection of Win32_Volume instances; enumerates Volume wrappers over the query result.
    /// </summary>
    public class VolumeCollection : ICollection
    {
        private ManagementObjectCollection _managementObjectCollection;

        public VolumeCollection(ManagementObjectCollection objCollection)
        {
            _managementObjectCollection = objCollection;
        }

        public virtual int Count
        {
            get { return _managementObjectCollection.Count; }
        }

        public virtual bool IsSynchronized
        {
            get { return _managementObjectCollection.IsSynchronized; }
        }

        public virtual object SyncRoot
        {
            // SyncRoot is this wrapper, not the inner collection, so locking it does not lock the
            // query result.
            get { return this; }
        }

        public virtual void CopyTo(System.Array array, int index)
        {
            // Copies the raw ManagementObjects first, then replaces each slot in place with a
            // Volume. The array must accept both types, for example object[]. With index 2 and
            // length 5, slots 2 to 4 are wrapped.
            _managementObjectCollection.CopyTo(array, index);
            for (int nCtr = index; nCtr < array.Length; nCtr++)
            {
                array.SetValue(new Volume((ManagementObject)array.GetValue(nCtr)), nCtr);
            }
        }

        public virtual IEnumerator GetEnumerator()
        {
            // Each call enumerates the same underlying query result again.
            return new VolumeEnumerator(_managementObjectCollection.GetEnumerator());
        }

        /// <summary>
        /// Wraps each ManagementObject of the query in a Volume.
        /// </summary>
        public class VolumeEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _managementObjectEnumerator;

            public VolumeEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                _managementObjectEnumerator = objEnum;
            }

            public virtual object Current
            {
                // Every read builds a new Volume, so two reads at the same position give different
                // objects.
                get { return new Volume((ManagementObject)_managementObjectEnumerator.Current); }
            }

            public virtual bool MoveNext()
            {
                return _managementObjectEnumerator.MoveNext();
            }

            public virtual void Reset()
            {
                _managementObjectEnumerator.Reset();
            }
        }
    }
}
