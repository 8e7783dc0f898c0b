namespace DravoTec.WinForms {
  using DravoTec.WinForms.Internal;

  using System;
  using System.ComponentModel;
  using System.Collections;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Represents a collection of <see cref="FieldMap"/> objects.
  /// </summary>
  public sealed class FieldMapCollection: ICollection {
    ArrayList items = new ArrayList ();
    DataSourceSettings dataSourceSettings;
    /// <summary>
    /// Initializes a new instance of the <see cref="FieldMapCollection"/> class.
    /// </summary>
    public FieldMapCollection() {}
    /// <summary>
    /// Initializes a new instance of the <see cref="FieldMapCollection"/> class using the settings provided.
    /// </summary>
    /// <param name="dataSourceSettings">Data source settings object.</param>
    public FieldMapCollection (DataSourceSettings dataSourceSettings) {
      this.dataSourceSettings = dataSourceSettings;
    }

    internal DataSourceSettings DataSourceSettings {
      get {
        return dataSourceSettings;
      }
    }

    /// <summary>
    /// Rebuilds the list from scratch in property order, one entry per property, so Count always
    /// equals proplist.Count afterwards. Requires dataSourceSettings to be set, since its Style is
    /// read without a null check.
    /// </summary>
    internal void BuildFromProperties (PropertyDescriptorCollection proplist) {
      PropertyDescriptor pd;
      int index;
      DataSourceStyles styles;
      FieldUsage fu;
      items.Clear ();
      items.Capacity = proplist.Count;
      styles = this.dataSourceSettings.Style;
      index = 0;
      int xCount = 0,
        labelCount = 0;
      for ( int i = 0; i < proplist.Count; i++ ) {
        pd = proplist [i];
        // GetTypeCode gives Object for types such as nullable numerics or Guid, which fall through
        // to NotUsed.
        fu = GetValueByTypeCode (Type.GetTypeCode (pd.PropertyType));
        switch ( fu ) {
          // Only the first date-typed x value field is kept; later ones are marked NotUsed.
          // Numeric fields turned into x values by ReadXValues are not counted here.
          case FieldUsage.XValue:
            xCount++;
            if ( xCount > 1 )
              fu = FieldUsage.NotUsed;
            break;

          // Only the first label-typed field is kept; any further string, char or date-as-label
          // fields become NotUsed.
          case FieldUsage.Label:
            labelCount++;
            if ( labelCount > 1 )
              fu = FieldUsage.NotUsed;
            break;

          // Numeric fields alternate by position among numeric fields only: with ReadXValues the
          // 1st, 3rd, 5th... become x values and the 2nd, 4th... stay values; with ReadYFromValues
          // the even-counted ones become FromValue instead. ReadXValues is checked first, so it
          // takes precedence if both styles are set.
          case FieldUsage.Value:
            if ( ( styles & DataSourceStyles.ReadXValues ) != 0 ) {
              if ( ( index & 1 ) == 0 )
                fu = FieldUsage.XValue;
            } else if ( ( styles & DataSourceStyles.ReadYFromValues ) != 0 ) {
              if ( ( index & 1 ) == 0 )
                fu = FieldUsage.FromValue;
            }
            // index counts numeric fields, not all fields, so interleaved string or date columns
            // do not shift the odd/even pairing.
            index++;
            break;
        }
        FieldMap tfr = new FieldMap ();
        tfr.Usage = fu;
        tfr.Name = pd.Name;
        tfr.DisplayName = pd.DisplayName;
        items.Add (tfr);
      }

      // If no numeric field was found but dates or text were, every field is turned off, so a
      // source with only labels or x values charts nothing; for example a string column plus a
      // date column yields two NotUsed entries.
      if ( index == 0 && ( labelCount > 0 || xCount > 0 ) ) {
        foreach ( FieldMap field in items )
          field.Usage = FieldUsage.NotUsed;
        return;
      }

      // When both an x value field and a label field survive, the x value wins and the label is
      // dropped; this runs after the numeric check, so it only applies when at least one numeric
      // field exists.
      if ( labelCount > 0 && xCount > 0 ) {
        foreach ( FieldMap field in items ) {
          if ( field.Usage == FieldUsage.Label )
            field.Usage = FieldUsage.NotUsed;
        }
      }
    }

    private FieldUsage GetValueByTypeCode (TypeCode typeCode) {
      switch ( typeCode ) {
        // Boolean is charted as a numeric value along with the integer and floating point types.
        case TypeCode.Boolean:
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
        case TypeCode.Int64:
        case TypeCode.UInt64:
        case TypeCode.Single:
        case TypeCode.Double:
        case TypeCode.Decimal:
          return FieldUsage.Value;
        // Dates become a label only when DatesAsLabels is set; otherwise they are x values.
        case TypeCode.DateTime: // 16
          if ( ( dataSourceSettings.Style & DataSourceStyles.DatesAsLabels ) != 0 )
            return FieldUsage.Label;
          else
            return FieldUsage.XValue;
        case TypeCode.String: // 18
          return FieldUsage.Label;
        case TypeCode.Char: // 4
          return FieldUsage.Label;
      }
      return FieldUsage.NotUsed;
    }

    /// <summary>
    /// Gets item identified by its index in the collection.
    /// </summary>
    /// <param name="n">Collection index of the item.</param>
    [IndexerName ("Item")]
    public FieldMap this [int n] {
      get {
        return (FieldMap)items [n];
      }
      set {
        items [n] = value;
      }
    }
    /// <summary>
    /// Fills collection from the schema of the attached data source.
    /// </summary>
    public void FillFromSchema () {
      // Throws when no settings or no provider is attached, rather than leaving the list
      // unchanged.
      if ( dataSourceSettings != null && dataSourceSettings.DataProvider != null )
        BuildFromProperties (dataSourceSettings.DataProvider.GetItemProperties ());
      else
        throw new InvalidOperationException (Chart.GetResourceString ("ErrNoDataSource"));
    }
    /// <summary>
    /// Gets the number of items in the collection.
    /// </summary>
    public int Count {
      get {
        return items.Count;
      }
    }
    /// <summary>
    /// Wipes out all collection items.
    /// </summary>
    public void Clear () {
      items.Clear ();
    }
    /// <summary>
    /// Returns <b>true</b> if the collection is null or empty.
    /// </summary>
    /// <param name="fields">The collection to check</param>
    public static bool IsNullOrEmpty (FieldMapCollection fields) {
      // Safe to call with null, which counts as empty.
      return fields == null || fields.Count == 0;
    }
    void System.Collections.ICollection.CopyTo (Array array, int index) {
      items.CopyTo (array, index);
    }
    object System.Collections.ICollection.SyncRoot {
      get {
        return items.SyncRoot;
      }
    }
    bool System.Collections.ICollection.IsSynchronized {
      get {
        return items.IsSynchronized;
      }
    }
    IEnumerator IEnumerable.GetEnumerator () {
      return items.GetEnumerator ();
    }
    /// <summary>
    /// Deletes item from the collection at the specified index.
    /// </summary>
    /// <param name="index">Collection index of the item specifying which item is to be removed.</param>
    public void RemoveAt (int index) {
      items.RemoveAt (index);
    }
    /// <summary>
    /// Returns collection index of a given <see cref="FieldMap"/> item.
    /// </summary>
    /// <param name="obj">Item</param>
    public int IndexOf (FieldMap obj) {
      return items.IndexOf (obj);
    }
    /// <summary>
    /// Checks if the specified item is contained in the current collection.
    /// </summary>
    /// <param name="item">Item</param>
    public bool Contains (FieldMap item) {
      return items.Contains (item);
    }
    /// <summary>
    /// Deletes item from the collection.
    /// </summary>
    /// <param name="item">Item to be removed.</param>
    public void Remove (FieldMap item) {
      items.Remove (item);
    }
    /// <summary>
    /// Adds a set of items to the collection.
    /// </summary>
    /// <param name="items">Source array the items to be added are taken from.</param>
    public void AddRange (FieldMap[] items) {
      this.items.AddRange (items);
    }
    /// <summary>
    /// Adds one item to the collection.
    /// </summary>
    /// <param name="item">Item to be added.</param>
    public void Add (FieldMap item) {
      items.Add (item);
    }
    /// <summary>
    /// Copies all items of the collection to a given array.
    /// </summary>
    /// <param name="items">Destination array where items are to copied to.</param>
    /// <param name="index">First index in the destination array the items will be copied to.</param>
    public void CopyTo (FieldMap[] items, int index) {
      this.items.CopyTo (items, index);
    }
    /// <summary>
    /// Inserts item at the index specified.
    /// </summary>
    /// <param name="index">Index where the new item is to be set.</param>
    /// <param name="item">New item to be inserted.</param>
    public void Insert (int index, FieldMap item) {
      items.Insert (index, item);
    }
  }
  /// <summary>
  /// Describes how to treat a data source field 
  /// of particular type - x value, y value or label.
  /// </summary>
  [TypeConverter(typeof(InstanceDescriptorConverter))]
  public class FieldMap:IPersistable {
    String fieldName;
    string displayName;
    FieldUsage fieldUsage;

    /// <summary>
    /// Initializes an empty instance of the <see cref="FieldMap"/> class.
    /// </summary>
    public FieldMap () {}
    /// <summary>
    /// Initializes a new instance of the <see cref="FieldMap"/> class using a given source field name and its type (x value, y value or label).
    /// </summary>
    /// <param name="fieldName">Name of the source data field.</param>
    /// <param name="usage">Mapping destination (x value, y value or label).</param>
    public FieldMap (string fieldName, FieldUsage usage) {
      this.fieldName = fieldName;
      this.fieldUsage = usage;
    }
    void IPersistable.Serialize (bool loading, IPersistBase data) {
      data.Serialize ("Name", ref fieldName);
      data.Serialize ("DisplayName", ref displayName);
      // Usage falls back to FieldUsage.Default when absent, and the name and display name are read
      // or written by reference in the same call for both directions.
      this.fieldUsage = (FieldUsage)data.Serialize ("Usage", this.fieldUsage, FieldUsage.Default);
    }
    /// <summary>
    /// Specifies name of the field in source data object.
    /// </summary>
    public string Name {
      get {
        return fieldName;
      }
      set {
        fieldName = value;
      }
    }
    /// <summary>
    /// Specifies a pretty field name to use as a button or tab caption.
    /// </summary>
    public string DisplayName {
      get {
        // A null display name falls back to the field name, so setting DisplayName to null
        // restores the default caption; an empty string is returned as is.
        if ( displayName == null )
          return fieldName;
        else
          return displayName;
      }
      set {
        displayName = value;
      }
    }
    /// <summary>
    /// Describes how to treat a data source field 
    /// of particular type - x value, y value or label.
    /// </summary>
    public FieldUsage Usage {
      get {
        return fieldUsage;
      }
      set {
        this.fieldUsage = value;
      }
    }
  }
}
