/*
 * Gives media controls one lazily loaded genre list that every instance shares. The first access
 * with a connected device fetches the genres under a lock and puts a placeholder with null ID and
 * Name at index 0.
 */
using System;
using System.Windows.Forms;
using Evrefen.IPhoneLib.Data;

namespace Evrefen.IPhoneExplorer.Controls
{
  public class MultiMediaBaseControl : BaseUserControl
  {
    private static IGenre[] _genres;
    protected IGenre[] Genres
    {
      get
      {
        // The outer test skips the lock once the list is cached. The inner test stops a second
        // thread from fetching again. With no device connected, the getter returns null.
        if ((_genres == null) && (Frame.IDevice.IsConnected))
        {
          lock (_genreLockObject)
          {
            if ((_genres == null) && (Frame.IDevice.IsConnected))
            {
              if (!Frame.IDevice.IsMediaDataServiceAccessible)
              {
                // This empty result is not cached, so a later call tries again.
                return new IGenre[0];
              }
              var genres = Frame.IDevice.GetGenres();
              if (genres != null)
              {
                // For example, five device genres give a six-slot array with the placeholder
                // first.
                var array = new IGenre[genres.Length + 1];
                array[0] = new GenreDummy();
                Array.Copy(genres, 0, array, 1, genres.Length);
                _genres = array;
              }
            }
          }
        }
        return _genres;
      }
    }


    private class GenreDummy : IGenre, ISerialize
    {
      #region IGenre Members

      public long? ID
      {
        get { return null; }
      }

      public string Name
      {
        get { return null; }
      }

      #endregion

      #region ISerialize Members

      public void Serialize()
      {
      }

      #endregion

    }

    private static readonly object _genreLockObject = new object();

    public MultiMediaBaseControl()
    {
    }

    public MultiMediaBaseControl(Frame frame, ListType listType)
      : base(frame, new[] { listType })
    {
    }
  }
}
