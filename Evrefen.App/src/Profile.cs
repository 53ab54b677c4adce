/*
 * An empty subclass of AutoMapper's Profile, adding no members of its own.
 */
namespace Evrefen.App
{
    public class Profile: AutoMapper.Profile
    {
    }
}
