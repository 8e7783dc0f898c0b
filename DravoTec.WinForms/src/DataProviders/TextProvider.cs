using DravoTec.WinForms.Internal;
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Text;
using System.Globalization;

namespace DravoTec.WinForms.DataProviders
{

  /// <summary>
  /// Parses comma/tab delimited text format.
  /// </summary>
  public class TextProvider : IDataProvider
  {
    private TextReader reader;
    private char[] separators;
    /// <summary>
    /// Lookahead line: the next line still to be returned by MoveNext, or null at end of input.
    /// </summary>
    private string lineHeaders;
    private string lineCurrent;
    private StringBuilder sb;
    private string currentColumnString;
    /// <summary>
    /// Column count fixed by the first line, including the legend column when there is one.
    /// </summary>
    private int cols;
    private bool headerRow;
    private char decimalSeparator;
    private bool ownReader;
    /// <summary>
    /// Cached column descriptors; null means the header has not been read yet, which MoveNext
    /// checks.
    /// </summary>
    private PropertyDescriptorCollection pd;
    private string dateFormat;
    /// <summary>
    /// Raw field strings of the current row, indexed by column position; entries past a short line
    /// are null.
    /// </summary>
    private string[] toDouble;
    private CultureInfo culture;

    /// <summary>
    /// Creates a new provider instance.
    /// </summary>
    public TextProvider()
    {
    }

    /// <summary>
    /// Creates a new provider instance reading the data from <paramref name="fileName"/>.
    /// </summary>
    public TextProvider(string fileName)
    {
      Open(fileName);
    }

    /// <summary>
    /// Creates a new provider instance reading the data from <paramref name="reader"/>.
    /// </summary>
    public TextProvider(TextReader reader)
    {
      Open(reader);
    }

    /// <summary>
    /// Runs from each Open after the reader is set. It resets the culture to en-US and the decimal
    /// separator to '.', so a Culture set before Open is lost. dateFormat is not reset.
    /// </summary>
    private void init()
    {
      Separators = ",\t";
      this.sb = new StringBuilder();
      this.headerRow = false;
      this.decimalSeparator = '.';
      this.culture = new CultureInfo("en-US");
      this.pd = null;
    }


    /// <summary>
    /// Opens a file for reading.
    /// </summary>
    /// <param name="fileName"></param>
    public void Open(string fileName)
    {
      this.reader = File.OpenText(fileName);
      // The provider opened this reader, so MoveNext closes it once the input runs out.
      this.ownReader = true;
      init();
    }




    /// <summary>
    /// Opens a TextReader for reading.
    /// </summary>
    public void Open(TextReader reader)
    {
      this.reader = reader;
      this.ownReader = false;
      init();
    }



    /// <summary>
    /// Closes the underlying TextReader.
    /// </summary>
    public void Close()
    {
      // Closes the reader whether or not it was supplied by the caller. Clearing pd makes the next
      // GetItemProperties read a header again.
      if (this.reader != null)
      {
        reader.Close();
        reader = null;
      }
      pd = null;
    }



    object IDataProvider.Current
    {
      get
      {
        // Every access re-splits lineCurrent from its start. For "a,1" with 3 columns, "a" and "1"
        // are stored, the second field reports end of line, and column 2 is set to null. Extra
        // fields beyond cols are ignored.
        int i = 0;
        int j = this.lineCurrent.Length;
        int m = 0;
        while (m < this.cols)
        {
          FieldFlags df = this.ReadField(this.lineCurrent, j, ref i, false);
          this.toDouble[m] = this.currentColumnString;
          if ((df & FieldFlags.EndOfLine) != 0)
          {
            // the line has fewer fields than columns
            for (m++; m < this.cols; m++)
              this.toDouble[m] = null;
          }
          m++;
        }
        return this;
      }
    }





    PropertyDescriptorCollection IDataProvider.GetItemProperties()
    {
      if (this.pd != null)
        return this.pd;

      bool legendColumn = false;
      // Falls back to the culture's short date pattern only when no DateFormat was given.
      if (this.dateFormat == null)
        this.dateFormat = this.culture.DateTimeFormat.ShortDatePattern;

      // retrieve the columns headers and determine their type
      this.lineHeaders = this.reader.ReadLine();
      // Empty input yields no columns; MoveNext then finds lineHeaders null and returns false.
      if (this.lineHeaders == null)
      {
        this.pd = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        return this.pd;
      }

      // An empty first line has no first character to test.
      char c = lineHeaders.Length == 0 ? '\0' : lineHeaders[0];

      int ind = 0;
      // A first line that begins with a separator has a blank top-left cell. That marks a legend
      // column of row labels and a header row.
      while (ind < this.separators.Length)
      {
        char sep = this.separators[ind];
        if (c == sep)
        {
          this.headerRow = legendColumn = true;
          break;
        }
        ind++;
      }

      ArrayList headers = new ArrayList();
      bool allText = true;
      int valPos, pos;
      valPos = lineHeaders.Length;
      pos = 0;
      int columns = 0;
      // The legend takes index 0 under the name "Legend". pos++ skips the leading separator, so
      // for ",Jan,Feb" the fields "Jan" and "Feb" become columns 1 and 2.
      if (legendColumn)
      {
        pos++;
        headers.Add(new ColumnDescriptor(0, "Legend", typeof(string)));
        columns++;
      }

      for (; ; )
      {
        FieldFlags df = this.ReadField(this.lineHeaders, valPos, ref pos, true);
        Type type = this.GetFieldType(df);

        string text = this.currentColumnString.Trim();

        // A blank name is replaced by the column index formatted in the culture, e.g. "2".
        headers.Add(new ColumnDescriptor(columns, text.Length == 0 ? columns.ToString((IFormatProvider)this.culture) : text, type));
        if (type != typeof(string))
          allText = false;
        // A field that ends on the line's last character reports end of line, so a trailing
        // separator adds no empty column.
        if ((df & FieldFlags.EndOfLine) != 0)
          break;
        columns++;
      }

      this.cols = headers.Count;
      this.toDouble = new string[this.cols];

      // If the first line is not names, it is data and stays in lineHeaders as the first row for
      // MoveNext. Otherwise the next line is read for types and becomes that first row.
      if (allText || this.headerRow)
      {
        // the first line holds the column names, the types are taken from the next one
        this.lineHeaders = this.reader.ReadLine();
        valPos = this.lineHeaders == null ? 0 : lineHeaders.Length;
        pos = 0;
        columns = 0;
        if (legendColumn)
        {
          // Skips the legend field of the type line; the legend column stays string.
          this.ReadField(this.lineHeaders, valPos, ref pos, true);
          columns++;
        }

        // Once a field reads past the end of a short line it comes back empty. ReadField flags an
        // empty field Numeric, so that column becomes double.
        while (columns < this.cols && this.lineHeaders != null)
        {
          FieldFlags df = this.ReadField(this.lineHeaders, valPos, ref pos, true);
          Type type = this.GetFieldType(df);
          ColumnDescriptor header = (ColumnDescriptor)headers[columns];
          headers[columns] = new ColumnDescriptor(columns, header.Name, type);
          columns++;
        }
        // Reported through Flags as DataProviderFlags.ColumnNames.
        this.headerRow = true;
      }

      PropertyDescriptor[] h2 = (PropertyDescriptor[])headers.ToArray(typeof(PropertyDescriptor));
      pd = new PropertyDescriptorCollection(h2);
      return pd;
    }



    int IDataProvider.Position
    {
      get
      {
        // Always -1, and the setter ignores its value: the provider only moves forward.
        return -1;
      }
      set
      {
      }
    }



    int IDataProvider.Count
    {
      get
      {
        // Always -1, since the row count is not known while streaming.
        return -1;
      }
    }




    bool IDataProvider.MoveNext()
    {
      // Reads the header on first use, so callers may skip GetItemProperties.
      if (this.pd == null)
        ((IDataProvider)this).GetItemProperties();

      this.lineCurrent = this.lineHeaders;
      if (this.lineCurrent == null)
      {
        // Only a reader the provider opened itself is closed at end of input.
        if (this.ownReader)
        {
          this.reader.Close();
          this.reader = null;
        }
        return false;
      }

      // Reads one line ahead so the end of input is known before the row is used.
      this.lineHeaders = this.reader.ReadLine();
      return true;
    }


    DataProviderFlags IDataProvider.Flags
    {
      get
      {
        DataProviderFlags df = DataProviderFlags.None;
        if (this.headerRow)
        {
          df |= DataProviderFlags.ColumnNames;
        }
        return df;
      }
    }



    /// <summary>
    /// Raised when data changes.
    /// </summary>
    event DataChangedEventHandler IDataProvider.DataChanged
    {
      add
      {
      }
      remove
      {
      }
    }

    #region Public members

    /// <summary>
    /// A string containing the list of supported separators.
    /// </summary>
    public string Separators
    {
      set
      {
        // Each character is a separate delimiter; the getter builds a new string from the array.
        separators = value.ToCharArray();
      }
      get
      {
        return new string(separators);
      }
    }



    /// <summary>
    /// The date format to use when parsing dates.
    /// </summary>
    public string DateFormat
    {
      get
      {
        return this.dateFormat;
      }
      set
      {
        this.dateFormat = value;
      }
    }


    /// <summary>
    /// CultureInfo used in parse and format operations (default: en-US).
    /// </summary>
    public CultureInfo Culture
    {
      get
      {
        return this.culture;
      }
      set
      {
        this.culture = value;
        // Only the first character of the culture's decimal separator is used. ReadField keeps
        // that character inside a field and never splits on it, so with a culture using ',' a
        // comma stops delimiting.
        this.decimalSeparator = this.culture.NumberFormat.NumberDecimalSeparator[0];
      }
    }

    #endregion

    #region Internal stuff

    /// <summary>
    /// Reads one field of line from pos up to length. A separator outside quotes ends the field,
    /// and pos is left just past it. The text goes to currentColumnString. With detectType, Numeric
    /// or Text is set; EndOfLine is set when pos reaches length.
    /// </summary>
    private FieldFlags ReadField(string line, int length, ref int pos, bool detectType)
    {
      // Number of characters appended, so an escape placeholder at sb[count - 1] can be replaced.
      int count = 0;
      bool quoted = false;
      bool numeric = true;
      bool escaped = false;
      FieldFlags df = (FieldFlags)0;
      bool endOfField = false;

      sb.Length = 0;

      while (!endOfField && pos < length)
      {
        char ch = line[pos];

        switch (ch)
        {
          // Outside quotes a backslash toggles escaped and appends a placeholder that a following
          // n, t or quote overwrites. A second backslash clears the flag, so "\\" yields one
          // backslash. continue skips the reset at the loop bottom so the flag reaches the next
          // character.
          case '\\':
            if (quoted)
            {
              sb.Append('\\');
            }
            else
            {
              escaped = !escaped;
              if (escaped)
              {
                sb.Append('\\');
                count++;
                numeric = false;
              }
            }
            pos++;
            continue;

          // An escaped n turns the placeholder into CR and appends LF.
          case 'n':
            if (escaped)
            {
              sb[count - 1] = '\r';
              sb.Append('\n');
            }
            else
            {
              sb.Append('n');
            }
            count++;
            numeric = false;
            break;

          case 't':
            if (escaped)
            {
              // An escaped t replaces the placeholder with a tab; count already covers it.
              sb[count - 1] = '\t';
            }
            else
            {
              sb.Append('t');
              count++;
            }
            numeric = false;
            break;

          case '"':
            // Quote characters are never stored; they toggle quoting unless escaped outside
            // quotes, where the placeholder becomes a literal quote.
            if (!escaped || quoted)
              quoted = !quoted;
            else
              sb[count - 1] = '"';
            numeric = false;
            break;

          // A NUL character ends the field.
          case (char)0:
            endOfField = true;
            break;

          default:
            // leading line feeds are skipped
            if ((ch == '\n') && (count == 0))
              break;

            bool append = true;
            // Digits, the decimal separator and '-' keep a field numeric, so "1.5" and "-3" count
            // as numbers while "1e5" is text. An empty field also stays numeric.
            if (((ch < '0') || (ch > '9')) && (ch != decimalSeparator) && (ch != '-'))
            {
              for (int k = 0; k < separators.Length; k++)
              {
                if (ch == separators[k])
                {
                  // if we found it between quotes then we keep it as text
                  append = quoted;
                  endOfField = !quoted;
                  break;
                }
              }
              // The separator that ends a field does not make it text.
              if (!endOfField)
                numeric = false;
            }

            if (append)
            {
              sb.Append(ch);
              count++;
            }
            break;
        }

        // An escape applies only to the character right after the backslash.
        escaped = false;
        pos++;
      }

      this.currentColumnString = sb.ToString();

      if (detectType)
      {
        if (numeric)
          df |= FieldFlags.Numeric;
        else
          df |= FieldFlags.Text;
      }

      if (pos == length)
        df |= FieldFlags.EndOfLine;

      return df;
    }


    /// <summary>
    /// Numeric fields map to double. Otherwise the field is DateTime if OleDateConverter.TryParse
    /// accepts it with dateFormat and culture, and string if not.
    /// </summary>
    private Type GetFieldType(FieldFlags flags)
    {
      if ((flags & FieldFlags.Numeric) != (FieldFlags)0)
      {
        return typeof(double);
      }

      if (this.currentColumnString == null)
      {
        return typeof(string);
      }

      DateTime date;
      if (OleDateConverter.TryParse(this.currentColumnString, this.dateFormat, this.culture, out date))
      {
        return typeof(DateTime);
      }

      return typeof(string);
    }

    #endregion
    #region Classes

    class ColumnDescriptor : DravoTec.WinForms.Internal.TypedDescriptor
    {
      private int colpos;

      public ColumnDescriptor(int colnumber, string colName, Type colType) : base(colName, colType)
      {
        colpos = colnumber;
      }

      // Abstract overriden members
      public override object GetValue(object component)
      {

        // Reads the raw string at this column's position from the provider's current row.
        string text = ((TextProvider)component).toDouble[this.colpos];

        // Null (past a short line) or empty text gives null rather than a parsed value.
        if ((text != null) && (text.Length != 0))
        {
          try
          {
            switch (Type.GetTypeCode(ColType))
            {
              case TypeCode.Double:
              {
                return double.Parse(text, ((TextProvider)component).culture);
              }

              case TypeCode.DateTime:
              {
                // Parses with exactly the provider's DateFormat and culture; a FormatException
                // falls through to the raw text below.
                return DateTime.ParseExact(text, ((TextProvider)component).dateFormat, ((TextProvider)component).culture);
              }

              case TypeCode.String:
              {
                return text;
              }

              case TypeCode.Int32:
              {
                return int.Parse(text, ((TextProvider)component).culture);
              }

              default:
              {
                return text;
              }
            }
          }
          catch (FormatException)
          {
            // we return the string value
            return text;
          }
        }
        return null;
      }
    }

    #endregion





  }






}
