namespace Evrefen.App
{
    /// <summary>
    /// Picks the builder that fits a source.
    /// </summary>
    public interface IBuilderFactory<in TIn, out TBuilder>
    {
        TBuilder Create(TIn source);
    }
}
