/*
 * Exposes the media search criteria that a control currently applies.
 */
using Evrefen.IPhoneLib.Data;

namespace Evrefen.IPhoneExplorer.Controls
{
  public interface IMediaSearch
  {
    MediaData.SearchCriterias SearchCriterias { get; }
  }
}
