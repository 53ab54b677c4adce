/*
 * Maps objects, either into a new target or an existing one.
 */
namespace Evrefen.Core
{
    public interface IMapper
    {
        Tout Map<Tin, Tout>(Tin obj);

        void Map<TIn, TOut>(TIn objIn, TOut objOut);
    }
}
