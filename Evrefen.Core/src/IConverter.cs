/*
 * Contract for one-way conversion of a TIn value into a TOut.
 */
namespace Evrefen.Core
{
    public interface IConverter<in TIn, out TOut>
    {
        TOut Convert(TIn source);
    }
}
