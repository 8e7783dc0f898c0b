/*
 * Wraps the library's Link and exposes its Url, reading and writing directly on the wrapped object
 * held by WrapperObject.
 */
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
    public class Link : WrapperObject<global::DravoTec.WinForms.Link>
    {
        public Link(global::DravoTec.WinForms.Link link) : base(link) {}
        public string Url
        {
            get 
            {
                return m_object.Url;
            }
            set 
            {
                m_object.Url = value;
            }
        }
    }
}
