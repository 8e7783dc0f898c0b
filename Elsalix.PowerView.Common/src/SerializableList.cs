namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A list that writes its items under their own derived types, inside a "List" element.
    /// </summary>
    public class SerializableList<T> : SerializableBase<T>
    {
    }
}
