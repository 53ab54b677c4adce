namespace Evrefen.App
{
    /// <summary>
    /// Marks an AutoMapper profile for <see cref="AutoMapperInitializer"/>; only instances that are
    /// also a <see cref="Profile"/> are added.
    /// </summary>
    public interface IAutoMapperProfile
    {
    }
}
