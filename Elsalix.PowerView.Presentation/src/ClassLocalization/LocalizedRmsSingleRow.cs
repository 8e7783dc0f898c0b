/*
 * Holds one row of an RMS value table as preformatted strings, one per position in the input list.
 * The constructor formats each ScalarValue, turning null or invalid values into the empty-entry
 * marker, and takes quantity and unit info from the first non-null value. The properties then read
 * fixed positions: index 0 is LN, 1 to 3 are L1 to L3, and 4 is Total. Two static heading arrays
 * give localized column names for the line-to-line and per-phase layouts.
 */
namespace Elsalix.PowerView.Presentation.ClassLocalization
{
  using System;
  using System.Collections.Generic;
  using PQ;
  using PQProperties;

  #region LocalizedRmsSingleRow class

  public class LocalizedRmsSingleRow : ISupportDataGridInfo
  {
    private static DataGridInfo _columnInfoList;
    private readonly string[] _rmsValues;
    private readonly UnitInfo _unitInfo;
    private readonly QuantityInfo _quantityInfo;

    /// <summary>
    /// Holds null where PhaseColumnNames has the LN heading, so both arrays stay eight entries long
    /// and line up by position. The localized strings are fetched once, when the type is
    /// initialised.
    /// </summary>
    public static readonly string[] LineColumnNames = new[]
                                                        {
                                                          Localization.GetString("RmsTableSymbol"),
                                                          Localization.GetString("RmsTableName"),
                                                          Localization.GetString("RmsTableL12"),
                                                          Localization.GetString("RmsTableL23"),
                                                          Localization.GetString("RmsTableL31"),
                                                          null,
                                                          Localization.GetString("RmsTableTotal"),
                                                          Localization.GetString("RmsTableUnit")
                                                        };

    public static readonly string[] PhaseColumnNames = new[]
                                                         {
                                                           Localization.GetString("RmsTableSymbol"),
                                                           Localization.GetString("RmsTableName"),
                                                           Localization.GetString("RmsTableL1"),
                                                           Localization.GetString("RmsTableL2"),
                                                           Localization.GetString("RmsTableL3"),
                                                           Localization.GetString("RmsTableLN"),
                                                           Localization.GetString("RmsTableTotal"),
                                                           Localization.GetString("RmsTableUnit")
                                                         };

    /// <summary>
    /// Leaves _rmsValues and _quantityInfo null, so the value properties and Symbol must not be
    /// read on such an instance.
    /// </summary>
    public LocalizedRmsSingleRow()
    {}

    /// <summary>
    /// The list must have at least five entries for Total to be readable, since the properties
    /// index positions 0 to 4 directly.
    /// </summary>
    public LocalizedRmsSingleRow(IList<ScalarValue> rmsValues)
    {
      if (rmsValues != null)
      {
        _rmsValues = new string[rmsValues.Count];
        for (int i = 0; i < rmsValues.Count; i++)
        {
          var value = rmsValues[i];

          // Only the first non-null value supplies quantity and unit info; later values do not
          // override it.
          if (_quantityInfo == null && value != null)
          {
            _quantityInfo = value.QuantityInfo;
            _unitInfo = value.UnitInfo;
          }

          // The list index is passed as the phase number, so the LN entry at index 0 is formatted
          // with phase 0 and L1 with phase 1.
          _rmsValues[i] = PrepareForDisplay(value, i);
        }
      }
      else
      {
        // A null list gives ten null strings and default info objects, so every property can be
        // read but the value columns are empty.
        _rmsValues = new string[10];
        _quantityInfo = new QuantityInfo();
        _unitInfo = new UnitInfo();
      }
    }

    #region Data grid members

    public virtual DataGridInfo DataGridInfo
    {
      get
      {
        if (_columnInfoList == null)
          _columnInfoList = GetColumnInfoList();

        return _columnInfoList;
      }
    }

    private static DataGridInfo GetColumnInfoList()
    {
      // Each column's first argument is the same key passed to Localization.GetString in the
      // heading arrays, and the second matches a property of this class. Only the Symbol column is
      // marked DefaultForSorting.
      return new DataGridInfo(new DataColumnInfo("RmsTableSymbol", "Symbol", FieldAlignment.Center,
                                                 TypeCode.String, ColumnInfoOptions.DefaultForSorting),
                              new DataColumnInfo("RmsTableName", "Name", FieldAlignment.Left, TypeCode.String,
                                                 ColumnInfoOptions.None),
                              new DataColumnInfo("RmsTableL1", "L1", FieldAlignment.Right, TypeCode.String,
                                                 ColumnInfoOptions.None),
                              new DataColumnInfo("RmsTableL2", "L2", FieldAlignment.Right, TypeCode.String,
                                                 ColumnInfoOptions.None),
                              new DataColumnInfo("RmsTableL3", "L3", FieldAlignment.Right, TypeCode.String,
                                                 ColumnInfoOptions.None),
                              new DataColumnInfo("RmsTableLN", "LN", FieldAlignment.Right, TypeCode.String,
                                                 ColumnInfoOptions.None),
                              new DataColumnInfo("RmsTableTotal", "Total", FieldAlignment.Right,
                                                 TypeCode.String, ColumnInfoOptions.None),
                              new DataColumnInfo("RmsTableUnit", "RowUnit", FieldAlignment.Center,
                                                 TypeCode.String, ColumnInfoOptions.None));
    }
    #endregion

    public QuantityInfo GetQuantityInfo()
    {
      return _quantityInfo;
    }

    private static string PrepareForDisplay(ScalarValue value, int phaseNo)
    {
      // Missing or invalid values show the empty-entry marker instead of a number.
      if (value == null || value.ValueValid == false)
        return Localization.EmptyRmsTableEntry;
      return (Localization.GetRmsTableEntry(value, phaseNo));
    }

    public virtual string Symbol
    {
      get
      {
        // PT, PST, Phasor and SINAD also show their quantity sign, as plain text, after the
        // symbol. Every other quantity shows only the symbol.
        if (_quantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.PT || 
          _quantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.PST ||
          _quantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.Phasor ||
          _quantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.SINAD)
          return Localization.GetSymbolOnly(_quantityInfo.QuantityType) +
                 Localization.GetQuantitySign(_quantityInfo.QuantitySign, DisplayFormatting.PlainText);
        return (Localization.GetSymbolOnly(_quantityInfo.QuantityType));
      }
    }

    public virtual string Name
    {
      get { return (Localization.GetQuantityType(_quantityInfo.QuantityType)); }
    }

    public virtual string RowUnit
    {
      get { return Localization.GetUnit(_unitInfo.Unit, _unitInfo.UnitPrefix); }
    }

    /// <summary>
    /// The setters let the displayed text be replaced after construction, writing to the same
    /// position the getter reads.
    /// </summary>
    public virtual string L1
    {
      get { return _rmsValues[1]; }
      set { _rmsValues[1] = value; }
    }
    public virtual string L2
    {
      get { return _rmsValues[2]; }
      set { _rmsValues[2] = value; }
    }
    public virtual string L3
    {
      get { return _rmsValues[3]; }
      set { _rmsValues[3] = value; }
    }
    public virtual string LN
    {
      get { return _rmsValues[0]; }
      set { _rmsValues[0] = value; }
    }
    public virtual string Total
    {
      get { return _rmsValues[4]; }
      set { _rmsValues[4] = value; }
    }

    #region Diagnostic methods
    /// <summary>
    /// Prints the quantity info followed by the L1, L2, L3 and LN texts separated by " | ", or
    /// "null" when no quantity info was set.
    /// </summary>
    public override string ToString()
    {
      if (_quantityInfo == null)
        return ("null");
      else
        return String.Format(_quantityInfo + ", VAL = {0} | {1} | {2} | {3}", L1, L2, L3, LN, Total);
    }
    #endregion
  }

  #endregion
}
