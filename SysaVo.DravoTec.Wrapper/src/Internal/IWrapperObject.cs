/*
 * Exposes a read-only underlying object of type T through DravoTec7Object.
 */
namespace SysaVo.DravoTec.Wrapper.Internal {
    public interface IWrapperObject<T> {
        T DravoTec7Object { get; }
    }
}
