/*
 * Adapts an AutoMapper mapper to the app's IMapper interface, forwarding both mapping to a new
 * object and mapping into an existing one; both members are reachable only through that interface.
 */
namespace Evrefen.App
{
    public class AutoMapperWrapper : Evrefen.App.IMapper
    {

        private readonly AutoMapper.IMapper _mapper;

        TOut  IMapper.Map<TIn, TOut>(TIn obj)
        {
            return _mapper.Map<TOut>(obj);
        }

        void IMapper.Map<TIn, TOut>(TIn objIn, TOut objOut)
        {
            this._mapper.Map(objIn, objOut);
        }

        public AutoMapperWrapper(AutoMapper.IMapper mapper)
        {
            this._mapper = mapper;
        }

    }
}
