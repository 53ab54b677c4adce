/*
 * Adapts an AutoMapper mapper to the local IMapper interface by forwarding both mapping calls to
 * it.
 */
using AutoMapper;

namespace Evrefen.Core
{
    public class AutoMapperWrapper : IMapper
    {
        private readonly AutoMapper.IMapper _mapper;

        public AutoMapperWrapper(AutoMapper.IMapper mapper)
        {
            _mapper = mapper;
        }

        Tout IMapper.Map<Tin, Tout>(Tin obj)
        {
            return _mapper.Map<Tout>(obj);
        }

        void IMapper.Map<TIn, TOut>(TIn objIn, TOut objOut)
        {
            // Fills the existing objOut in place; nothing is returned.
            _mapper.Map(objIn, objOut);
        }
    }
}
