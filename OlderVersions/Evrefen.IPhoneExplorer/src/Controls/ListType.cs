/*
 * List categories stored as bytes, with Ignore as the zero default.
 */
namespace Evrefen.IPhoneExplorer.Controls
{
  public enum ListType : byte
  {
    Ignore = 0,
    All,
    Music,
    Video,
    Picture,
    Ringtone,
    Email,
    SMS
  }
}
