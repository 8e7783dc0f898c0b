/*
 * Read-only indexed collection of wrapped items, with a typed CopyTo beside the untyped one from
 * ICollection.
 */
namespace SysaVo.DravoTec.Wrapper.Internal {
    using System.Collections;
    using System.Collections.Generic;

    public interface IBaseCollection<TWrappedItem> : ICollection {
        void CopyTo(TWrappedItem[] items, int index);
        TWrappedItem this[int index] { get; }
    }
}
