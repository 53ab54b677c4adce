using System.Web;

using Microsoft.Win32;

namespace Evrefen.Office.Abstract
{
    /// <summary>
    /// Represents the abstract base class for file manipulation.
    /// </summary>
    public abstract class FileBase
    {
        /// <summary>
        /// A single shared instance is created lazily without locking, so two threads calling at
        /// the same time can each create one.
        /// </summary>
        static Common.FileFunctions _fileFunc;

        /// <summary>
        /// Gets a new instance of <see cref="Evrefen.Common.FileFunctions">FileFunctions</see> class.
        /// </summary>
        public static Common.FileFunctions FileFunctions
        {
            get
            {
                if ((_fileFunc == null))
                {
                    _fileFunc = new Evrefen.Common.FileFunctions();
                }
                return _fileFunc;
            }
        }
    }
}
