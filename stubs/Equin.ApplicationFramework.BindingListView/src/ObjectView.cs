// Stand-in for Equin.ApplicationFramework.ObjectView<T>: the item of a BindingListView<T>, holding the listed object.
namespace Equin.ApplicationFramework
{
    public class ObjectView<T>
    {
        public ObjectView(T obj)
        {
            Object = obj;
        }

        public T Object { get; }
    }
}
