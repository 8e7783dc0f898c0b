/*
 * Exposes a gallery attribute as a plain object, so callers must cast it.
 */
namespace SysaVo.DravoTec.Wrapper.Internal {
    public interface IBlindGalleryAttribute {
        object GalleryAttribute { get; }
    }
}
