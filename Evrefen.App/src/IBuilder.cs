namespace Evrefen.App
{
    /// <summary>
    /// Builds a <typeparamref name="TOut"/> from a <typeparamref name="TIn"/>.
    /// </summary>
    public interface IBuilder<in TIn, out TOut>
    {
        TOut Build(TIn source);
    }
}
