namespace Elsalix.PowerView.V3.Common.Xml
{
    /// <summary>
    /// Base class of the generated record-XML classes. They are read and written by
    /// XmlSerializer through their own attributes; callers use no member of this base.
    /// </summary>
    [System.Serializable]
    public abstract class EntityBase<T> where T : class
    {
    }
}
