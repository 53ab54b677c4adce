/*
 * Base control for multimedia views that loads the genre list from the device's media database
 * copy on first use and caches it in a static field shared by every instance, guarded by a lock.
 * If the database is unavailable, an empty array is returned without caching, so a later call
 * tries again.
 */
namespace Evrefen.IPhoneExplorer.Controls {
  using System;
  using System.Windows.Forms;

  using Evrefen.IPhoneLib;
  using Evrefen.IPhoneLib.Data;

  using Evrefen.Common;
  using Evrefen.Controls;
  using Evrefen.IPhoneExplorer.Controls.eList;
  using Evrefen.Serialization;
  using Evrefen.Util;
  
  public class MultiMediaBaseControl: BaseUserControl {
    #region Private Static Data

    static Evrefen.IPhoneLib.Data.Genre[] _genres;
    static readonly Object _genreLockObject = new Object();

    #endregion

    #region Protected Properties
    protected Evrefen.IPhoneLib.Data.Genre[] Genres {
      get {
        lock (_genreLockObject) {
          // While the device is disconnected and nothing is cached, the property returns null.
          if (_genres==null && Frame.IPhone.IsConnected) {
            IDataAccess dataStream = Frame.GetIPhoneDatabaseManager(EElementType.CopyOfMediaDatabase);

            // is CopyOfMediaDatabase is not available (no media at all) there Frame.GetIPhoneDatabaseManager will return null;
            if (dataStream==null) {
              return new Evrefen.IPhoneLib.Data.Genre[] {};
            }

            _genres = Evrefen.IPhoneLib.Data.Genre.Deserialize(dataStream);
            if (_genres!=null) {
              Evrefen.IPhoneLib.Data.Genre[] newGenres = new Evrefen.IPhoneLib.Data.Genre[_genres.Length+1];
              // Slot 0 holds a genre built from null data, ahead of the loaded ones; three
              // deserialized genres give a four-element array.
              newGenres[0] = new Evrefen.IPhoneLib.Data.Genre((IDataAccess)null);
              Array.Copy(_genres, 0, newGenres, 1, _genres.Length);
              _genres = newGenres;
            }
          }

          return _genres;
        }
      }
    }

    #endregion
  
    #region Constructors / Destructors
    public MultiMediaBaseControl() {
    }
    
    /// <summary>
    /// The base constructor takes an array, so the single list type is wrapped in one.
    /// </summary>
    public MultiMediaBaseControl(Frame frame, ListType listType) : base(frame, new ListType[] { listType }) {
    }
    #endregion

  }
}
