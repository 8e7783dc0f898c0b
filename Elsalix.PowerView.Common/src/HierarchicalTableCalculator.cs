using System;
using System.Collections.Generic;
using System.Drawing;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// This class is responsible for calculating the dimensions needed to accomodate a 
    /// given <code>IHierarchicalTable</code> in a <code>RectangleF</code>. It also hands
    /// off the requested portion of the table for rendering by an <code>IHierarchicalTableRenderer</code>.
    /// </summary>
    public class HierarchicalTableCalculator : IHierarchicalTableCalculator
    {
        #region ================================== CLASS MEMBER VARIABLES ==================================
        /// <summary>
        /// Both are fixed at construction; every other field is per-arrangement state rebuilt by
        /// Initialize, GetTableArrangement or CreateCellInfos.
        /// </summary>
        private readonly IHierarchicalTable _table;
        private readonly IHierarchicalTableRenderer _renderer;

        /// <summary>
        /// _startRow/_startColumn and _endRow/_endColumn hold the range of the page most recently
        /// arranged; GetTableArrangement reads them to choose the next page, so they must survive
        /// between calls.
        /// </summary>
        private int _startRow;
        private int _startColumn;
        private float _spaceAfterColumnHeaders;
        private int _endColumn;
        private int _endRow;
        private float _columnHeadersHeight;
        private float _defaultTextHeight;
        private float _defaultHeaderHeight;
        private List<float> _columnsWidth;
        /// <summary>
        /// Indexed [level, data column]; only the entry at the first column a header covers is
        /// meaningful for that header. Initialize seeds every entry with 20 before any measuring.
        /// </summary>
        private float[,] _columnHeadersBestWidthByLevelAndColumnNo;
        private Dictionary<int, string> _cellTitleRowsDictionary;
        private Dictionary<int, string> _headerTitleRowsDictionary;

        private PageTableInfo _pageTableInfo;
        
        private List<CellInfo> _headerCells;
        private List<CellInfo> _dataCells;
        #endregion


        #region ==================================== CONSTRUCTORS ==========================================
        public HierarchicalTableCalculator(IHierarchicalTable table, IHierarchicalTableRenderer renderer)
        {
            _table = table;
            _renderer = renderer;
        }
        #endregion


        #region ================================== PRIVATE METHODS =========================================

        #region ----------------------- GET MINIMUM REQUIRED HEADERS WIDTH ---------------------------
        /// <summary>
        /// Returns the width that the headers at this level and every level below need over columns
        /// startCol..endCol, and records the best fit at [level, startCol]. Throws when the level
        /// or either column is out of range, or when startCol &gt; endCol.
        /// </summary>
        private float GetMinimumRequiredHeadersWidth(Graphics g, int level, int startCol, int endCol)
        {
            // The upper checks allow level == NumberOfColumnHeaderLevels and col ==
            // NumberOfDataColumns, so the first out-of-range index is only caught later by the
            // array or list access.
            if ((level < 0 || level > _table.NumberOfColumnHeaderLevels) ||
               (startCol < 0 || startCol > _table.NumberOfDataColumns) ||
               (endCol < 0 || endCol > _table.NumberOfDataColumns) ||
               (startCol > endCol))
            {
                throw new ArgumentOutOfRangeException();
            }

            float sumOfMRHWOfHeadersBelow = 0.0f;
            float bestFit;

            // see if there is a header at the level above which covers all these columns
            if (startCol + _table.GetColumnHeaderColumnSpan(level, startCol) <= endCol)
            {
                // if so, iterate through the columns it covers so us so we can see how 
                // they would all individually fit, then return that

                int currCol = startCol;
                // Each header's width is computed on its own and added up. A span running past
                // endCol is cut at endCol, so only the part on this page counts.
                while (currCol <= endCol)
                {
                    // get the header's column span and get the span that would fit
                    // on this page in terms of the number of columns
                    int colSpan = _table.GetColumnHeaderColumnSpan(level, currCol);
                    int finalColForThisSpan = currCol + colSpan - 1;
                    if (finalColForThisSpan > endCol)
                    {
                        finalColForThisSpan = endCol;
                    }

                    sumOfMRHWOfHeadersBelow += GetMinimumRequiredHeadersWidth(g, level, currCol, finalColForThisSpan);

                    // set currCol to the first col in the next header
                    currCol += _table.GetColumnHeaderColumnSpan(level, currCol);
                }

                return sumOfMRHWOfHeadersBelow;
            }

            // there isn't a single header covering all the columns we're interested in
            // are there any headers left above us?
            if (_table.NumberOfColumnHeaderLevels > (level + 1))
            {
                // if so, get their MRHW - their MRHW is the sum of their children
                sumOfMRHWOfHeadersBelow += (GetMinimumRequiredHeadersWidth(g, level + 1, startCol, endCol));
            }
            // if we *are* the lowest level of headers
            else
            {
                // sum the actual column widths
                int currCol = startCol;
                while (currCol <= endCol)
                {
                    // At the lowest level the measured data-column widths are summed, every
                    // column the header spans on this page.
                    sumOfMRHWOfHeadersBelow += _columnsWidth[currCol];
                    currCol++;
                }
                
            }

            //compare the headers below with this header and take the greater
            bestFit = Math.Max(_renderer.MeasureHeaderCell(g, _table.GetColumnHeaderText(level, startCol)).Width, sumOfMRHWOfHeadersBelow);
            // This cached value is what ArrangeColumnHeadersWidth and CreateCellInfos read later,
            // so this method must run over the page's columns before either of them.
            _columnHeadersBestWidthByLevelAndColumnNo[level, startCol] = bestFit;
            return bestFit;
        }
        #endregion


        #region ------------------------- ARRANGE COLUMN HEADERS -------------------------------------
        /// <summary>
        /// The row-header columns are arranged separately, and only when this page starts past
        /// them. Otherwise they lie inside _startColumn.._endColumn and are covered by the second
        /// call.
        /// </summary>
        private void ArrangeColumnHeaders()
        {
            // first arrange the row headers
            if (_table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0 && _startColumn >= _table.NumberOfLeftmostColumnsToUseAsRowHeaders)
            {
                ArrangeColumnHeadersWidth(0, 0, _table.NumberOfLeftmostColumnsToUseAsRowHeaders - 1);
            }
            
            // now arrange the others
            ArrangeColumnHeadersWidth(0, _startColumn, _endColumn);
        }
        #endregion

        #region ------------------------ ARRANGE COLUMN HEADERS WIDTH --------------------------------
        /// <summary>
        /// Spreads any spare header width downwards. At the last level, a header wider than its
        /// columns shares the shortfall equally among them. For example, a best width of 90 over
        /// columns of 20 and 30 adds 20 to each.
        /// </summary>
        private void ArrangeColumnHeadersWidth(int level, int startCol, int endCol)
        {
            if (level == (_table.NumberOfColumnHeaderLevels - 1))
            {
                // this is the final level, so simply change the width of the columns below until they add up
                // to the desired bounds
                int currCol = startCol;
                while (currCol <= endCol)
                {
                    int colSpan = _table.GetColumnHeaderColumnSpan(level, currCol);
                    int finalCol = currCol + colSpan - 1;
                    if (finalCol > endCol)
                    {
                        finalCol = endCol;
                    }

                    float sumOfDataColumnWidths = 0.0f;

                    for (int i = currCol; i <= finalCol; i++)
                    {
                        sumOfDataColumnWidths += _columnsWidth[i];
                    }

                    // if we need more width
                    if (sumOfDataColumnWidths < _columnHeadersBestWidthByLevelAndColumnNo[level, currCol])
                    {
                        // recalculate each column
                        float widthToAddToEachCol = (_columnHeadersBestWidthByLevelAndColumnNo[level, currCol] - sumOfDataColumnWidths) / ((finalCol - currCol) + 1);

                        for (int i = currCol; i <= finalCol; i++)
                        {
                            _columnsWidth[i] += widthToAddToEachCol;
                        }
                    }
                    currCol += colSpan;
                }
                return;
            }

            // The same case split as GetMinimumRequiredHeadersWidth, so it reads the same cached
            // entries that method wrote.
            if (startCol + _table.GetColumnHeaderColumnSpan(level, startCol) <= endCol)
            {
                int currCol = startCol;
                while (currCol <= endCol)
                {
                    int colSpan = _table.GetColumnHeaderColumnSpan(level, currCol);
                    int finalColForThisSpan = currCol + colSpan - 1;
                    if (finalColForThisSpan > endCol)
                    {
                        finalColForThisSpan = endCol;
                    }

                    ArrangeColumnHeadersWidth(level, currCol, finalColForThisSpan);

                    currCol += colSpan;
                }
            }
            else
            {
                // there isn't a single header covering all the columns we're interested in
                // are there any headers left above us?
                float requiredWidthOfHeadersBelow = 0.0f;
                int numCurrentLevelHeaders = 0;

                int currCol = startCol;
                while (currCol <= endCol)
                {
                    numCurrentLevelHeaders++;
                    requiredWidthOfHeadersBelow += _columnHeadersBestWidthByLevelAndColumnNo[level + 1, currCol];
                    currCol += _table.GetColumnHeaderColumnSpan(level + 1, currCol);
                }

                // get the difference between the required width of the header above and the required width of all the columns below it
                float widthToAddToEach = (_columnHeadersBestWidthByLevelAndColumnNo[level, startCol] - requiredWidthOfHeadersBelow)
                                            / (numCurrentLevelHeaders);

                currCol = startCol;
                while (currCol <= endCol)
                {
                    // add this difference to each of the sub-headers
                    if (widthToAddToEach > 0.0f)
                    {
                        _columnHeadersBestWidthByLevelAndColumnNo[level + 1, currCol] += widthToAddToEach;
                    }
                    
                    // set the new header bounds
                    int colSpan = _table.GetColumnHeaderColumnSpan(level + 1, currCol);
                    int finalColForThisSpan = currCol + colSpan - 1;
                    if (finalColForThisSpan > endCol)
                    {
                        finalColForThisSpan = endCol;
                    }

                    ArrangeColumnHeadersWidth(level + 1, currCol, finalColForThisSpan);

                    currCol += colSpan;
                }
            }
        }
        #endregion

        #region ----------------------------- CREATE CELL INFOS ------------------------------------
        // create all the _headerCells and _dataCells
        private void CreateCellInfos(System.Drawing.RectangleF bounds)
        {
            // Rebuilds both lists each time. GetHeaderCells and GetDataCells each call this when
            // their own list is null, so calling both builds everything twice.
            _headerCells = new List<CellInfo>();
            _dataCells = new List<CellInfo>();

            // start at the top, go down
            float currentY;
            
            // This needs _defaultHeaderHeight, the cached best widths and LastPageTableInfo from
            // the latest GetTableArrangement call.
            if (_table.NumberOfColumnHeaderLevels > 0)
            {
                currentY = bounds.Top;

                // we need to keep track of which column headers we've already drawn
                int[] numColumnHeadersDrawnPerRow = new int[_endColumn + 1];

                // for each level
                if (_startColumn < _table.NumberOfLeftmostColumnsToUseAsRowHeaders)
                {
                    // This permanently changes the state that GetTableArrangement uses for the
                    // next page.
                    _startColumn = _table.NumberOfLeftmostColumnsToUseAsRowHeaders;
                }
                for (int level = 0; level < _table.NumberOfColumnHeaderLevels; level++, currentY += _defaultHeaderHeight)
                {
                    // set the currentX to either 0 or _startColumn, depending on
                    // if we're using row headers or not
                    int currentDataCol;
                    if (_table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
                    {
                        currentDataCol = 0;
                    }
                    else
                    {
                        currentDataCol = _startColumn;
                    }

                    // for each column
                    float currentX = bounds.Left;

                    // A header title row replaces every header at that level with one full-width
                    // band, as wide as the page's required width.
                    if(_headerTitleRowsDictionary.TryGetValue(level, out var titleTextHeader))
                    {
                        var rect = new RectangleF(bounds.Left, currentY, LastPageTableInfo.RequiredSize.Width, _defaultHeaderHeight);
                        _headerCells.Add(new CellInfo(titleTextHeader, rect, level, 0, level));
                    }
                    else
                    {
                        while (currentDataCol <= _endColumn)
                        {
                            float currentHeaderWidth = _columnHeadersBestWidthByLevelAndColumnNo[level, currentDataCol];
                            int colSpan = _table.GetColumnHeaderColumnSpan(level, currentDataCol);
                            int rowSpan = _table.GetColumnHeaderRowSpan(level, currentDataCol);

                            int currentHeaderLevelRow = level;

                            //verify that there isn't a parent header above it
                            if (numColumnHeadersDrawnPerRow[currentDataCol] <= level)
                            {
                                //create the header
                                string text = _table.GetColumnHeaderText(level, currentDataCol);
                                float height = _defaultHeaderHeight * rowSpan;
                                var rect = new RectangleF(currentX, currentY, currentHeaderWidth, height);
                                _headerCells.Add(new CellInfo(text, rect, currentHeaderLevelRow, currentDataCol, level));
                            }

                            // advance the x coordinate
                            currentX += currentHeaderWidth;
                            // add the number of rows which were spanned by it
                            numColumnHeadersDrawnPerRow[currentDataCol] += rowSpan;
                            // move onto the next column which is spanned by this header
                            currentDataCol += colSpan;

                            // if we are using row headers, advance the x coordinate by the space after the them
                            // and move currentDataCol to _startColumn, if necessary
                            if (currentDataCol >= _table.NumberOfLeftmostColumnsToUseAsRowHeaders && 
                                currentDataCol <= _startColumn && 
                                _table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
                            {
                                currentDataCol = _startColumn;
                                currentX += _spaceAfterColumnHeaders;
                            }
                        }// end foreach column
                    }
                } // end foreach level
            } // end if NumberOfColumnHeaderLevels > 0



            // we have created all the headers - now we create all the data cells
            #region Create data cells
            float currentDataX = bounds.Left;

            int firstCol = _table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0 ? 0 : _startColumn;
            int currCol = firstCol;

            //We maintain a hashtable for the current state of the row and use it to maintain state of rows that have already been printed.
            //this way we know which rows have been already printed.
            Dictionary<int, int> indexHierarchyTable = new Dictionary<int, int>();

            while (currCol <= _endColumn)
            {
                // Data rows start below all the header levels plus the gap that follows them.
                float currentDataY = bounds.Top + _columnHeadersHeight;
                float currHeaderWidth = _columnsWidth[currCol];
                for (int row = _startRow; row < _endRow; row++)
                {
                    bool isThisRowAHeaderRow = _table.ShouldRenderCellAsHeader(currCol, row) || _cellTitleRowsDictionary.ContainsKey(row);
                    // `row < _endRow` is always true inside this loop, so row + 1 may reach
                    // _endRow and is passed to the table.
                    bool isNextRowAHeaderRow = row < _endRow && (_table.ShouldRenderCellAsHeader(currCol, row + 1) || _cellTitleRowsDictionary.ContainsKey(row + 1));

                    float rowHeight = 0.0f; 
                    if (isThisRowAHeaderRow)
                    {
                        rowHeight = _defaultHeaderHeight;
                    }
                    else
                    {
                        rowHeight = _defaultTextHeight;
                    }

                    // A title row is emitted once, as a full-width cell on the first column, and
                    // takes header height. Other columns just skip its vertical space.
                    if (_cellTitleRowsDictionary.TryGetValue(row,out var titleText))
                    {
                        if(currCol==firstCol)
                        {
                            var rect = new RectangleF(bounds.Left, currentDataY, LastPageTableInfo.RequiredSize.Width , _defaultHeaderHeight);
                            _headerCells.Add(new CellInfo(titleText, rect, row, currCol, 0));
                        }
                    }
                    else
                    {
                        // The value is the first column after a row-header cell that spans several
                        // columns. Columns it has already covered are skipped, so the spanning
                        // cell is created only once.
                        if (!indexHierarchyTable.TryGetValue(row, out var tableHeaderOfRow) || tableHeaderOfRow <= currCol)
                        {
                            if (isThisRowAHeaderRow) 
                            {
                                string text = _table.GetColumnHeaderText(row, currCol);

                                // this cell is a header - create it once, using the header data
                                float cellWidth = 0.0f;

                                int columnSpan = _table.GetColumnHeaderColumnSpan(row, currCol);

                                // cut the number of columns off if it extends beyond where we have defined it should in this Page
                                int toCol = currCol + columnSpan - 1;
                                // Spans are clipped to this page so the cell does not extend past
                                // the last column on it.
                                if (toCol > _endColumn)
                                {
                                    toCol = _endColumn;
                                }

                                // accumulate the widths which it will span
                                for (int c = currCol; c <= toCol; c++)
                                {
                                    cellWidth += _columnsWidth[c];
                                }

                                if (indexHierarchyTable.ContainsKey(row))
                                    indexHierarchyTable[row] = toCol + 1;
                                else

                                    indexHierarchyTable.Add(row, toCol + 1);

                                var rect = new RectangleF(currentDataX, currentDataY, cellWidth, rowHeight);

                                _headerCells.Add(new CellInfo(text, rect, 0, currCol, row));
                            }
                            else
                            {
                                // add this data cell
                                string text = _table.GetTableValue(currCol, row);
                                var rect = new RectangleF(currentDataX, currentDataY, currHeaderWidth, rowHeight);
                                _dataCells.Add(new CellInfo(text, rect, 0, currCol, row));
                            }
                        }
                    }
                    currentDataY += rowHeight;

                    // This adds a gap after a block of header rows, and a blank text-height gap
                    // before the next header row. Every column applies the same rule, so rows stay
                    // aligned across columns.
                    if (isThisRowAHeaderRow && !isNextRowAHeaderRow && row < _endRow)
                    {
                        currentDataY += _spaceAfterColumnHeaders;
                    }
                    else if(!isThisRowAHeaderRow & isNextRowAHeaderRow)
                    {
                        currentDataY += _defaultTextHeight;
                    }
                }

                currentDataX += currHeaderWidth;
                currCol++;

                //if we reached the "fake" end of the row headers, change currCol to the actual first column
                if (currCol >= _table.NumberOfLeftmostColumnsToUseAsRowHeaders &&
                    currCol <= _startColumn && _table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
                {
                    currCol = _startColumn;
                    currentDataX += _spaceAfterColumnHeaders;
                }
            }

            #endregion
        }

        #endregion
        #endregion
        #region ----------------------- PUBLIC METHODS -------------------------------------------


        /// <summary>
        /// This is set by every GetTableArrangement call. CreateCellInfos reads its RequiredSize
        /// for full-width title cells.
        /// </summary>
        public virtual PageTableInfo LastPageTableInfo { get => _pageTableInfo; protected set => _pageTableInfo = value; }

        #region ----------------------------- INITIALIZE -----------------------------------------
        /// <summary>
        /// This must run before GetTableArrangement. It measures the height of one header line and
        /// one text line, plus each data column's widest cell over every row. Exceptions are logged
        /// and then rethrown.
        /// </summary>
        public void Initialize(Graphics g)
        {
            try
            {
                _startColumn = _table.NumberOfLeftmostColumnsToUseAsRowHeaders;
                // End = start - 1 marks "nothing arranged yet", so the first GetTableArrangement
                // takes the first-page branch and starts at the first data column.
                _endColumn = _startColumn - 1; // this is so that in the GetTableArrangment method, we can simply
                                               // increment it there, as we do in the startRow method

                _columnsWidth = new List<float>();


                _startRow = 0;
                _endRow = 0; // the exclusive end of the rows arranged so far: none yet. GetTableArrangement
                             // starts the next page at this row

                SizeF resultSize = new SizeF();

                // we will use the width & height for data cells as the bounds height
                // we use these bounds because the ranking algorithm compares each column and finds the largest one
                // we use the height because we want each data cell to be the same height


                _defaultHeaderHeight = _renderer.MeasureHeaderCell(g, "Anything").Height;

                _defaultTextHeight = _renderer.MeasureDataCell(g, "Anything").Height;

                // A gap of 0.03 units scaled to the page unit of the Graphics, so the spacing is
                // the same physical size whatever the unit.
                _spaceAfterColumnHeaders = 0.03f * Utility.GetGraphicsUnitScale(g.PageUnit);

                // For example, 3 levels at a header height of 12 plus a 2.88 gap gives 38.88.
                _columnHeadersHeight = (_table.NumberOfColumnHeaderLevels * _defaultHeaderHeight) + _spaceAfterColumnHeaders;


                // create the _columnHeaderHeadersBestWidthByLevelAndColumnNo table
                _columnHeadersBestWidthByLevelAndColumnNo = new float[_table.NumberOfColumnHeaderLevels, _table.NumberOfDataColumns];

                for (int col = 0; col < _table.NumberOfDataColumns; col++)
                {
                    float maxMWidth = 0.0f;

                    // find the column with the biggest width
                    for (int row = 0; row < _table.NumberOfRows; row++)
                    {
                        string text = _table.GetTableValue(col, row);

                        if (_table.ShouldRenderCellAsHeader(col, row))
                        {
                            resultSize = _renderer.MeasureHeaderCell(g, text);
                        }
                        else
                        {
                            resultSize = _renderer.MeasureDataCell(g, text);
                        }

                        if (resultSize.Width > maxMWidth)
                        {
                            maxMWidth = resultSize.Width;
                        }
                    }

                    // put these requirements in the hierarchies
                    for (int level = 0; level < _table.NumberOfColumnHeaderLevels; level++)
                    {
                        _columnHeadersBestWidthByLevelAndColumnNo[level, col] = 20.0f;
                    }

                    _columnsWidth.Add(maxMWidth);

                    // This runs inside the column loop, so it is rebuilt once per column with the
                    // same result. A duplicate Row in the title lists throws in Dictionary.Add.
                    _cellTitleRowsDictionary= CreateTitleRowsDictionary(_table.GetTitleRows());
                    _headerTitleRowsDictionary = CreateTitleRowsDictionary(_table.GetHeaderTitleRows());
                }

            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                throw;
            }
        }

        private Dictionary<int,string> CreateTitleRowsDictionary(List<TitleRow> list)
        {
            var d = new Dictionary<int, string>();
            if (list != null)
            {
                foreach (var item in list)
                {
                    d.Add(item.Row, item.Text);
                }
            }
            return d;
        }
        #endregion


        // methods to handle this: set target bounds, set first desired column, set first desired row, get sizes of that particular page, etc
        #region -------------------------- SET STARTING CELL -------------------------------------
        public virtual void SetStartingCell(int startCol, int startRow)
        {
            _startRow = startRow;
            _endRow = startRow;
            
            _startColumn = startCol;
            _endColumn = startCol - 1;
        }
        #endregion

        #region -------------------------- GET TABLE ARRANGEMENT ---------------------------------
        /// <summary>
        /// Picks the next page. While rows remain, it moves down over the same columns. Once all
        /// rows are done, it starts again at row 0 with the columns after the last ones used.
        /// </summary>
        public virtual PageTableInfo GetTableArrangement(Graphics g, RectangleF pageBounds)
        {
            if (_table.NumberOfDataColumns == 0 || _table.NumberOfRows == 0)
            {
                // With an empty table this returns a zero-sized page that does not continue, which
                // ends the paging loop.
                LastPageTableInfo = new PageTableInfo(0, 0, 0, 0, SizeF.Empty, false);
                return LastPageTableInfo;
            }
            if (_startColumn < _table.NumberOfLeftmostColumnsToUseAsRowHeaders)
            {
                _startColumn = _table.NumberOfLeftmostColumnsToUseAsRowHeaders;
            }

            if (_endRow < _table.NumberOfRows)
            {
                // all the rows fit on the page, so it means we must have data columns overhanging
                // we should move over to the right
                // we keep startRow as it is, until we have finished
                _startRow = _endRow;
                _endColumn = _startColumn;
            }
            else
            {
                // this is the first page, we should create rows and start at the first row
                _startRow = 0;
                _startColumn = _endColumn + 1;
            }

            _endRow = _startRow;
            _endColumn = _startColumn;
            float requiredWidthForRowHeaders = 0.0f;
            if (_table.NumberOfLeftmostColumnsToUseAsRowHeaders > 0)
            {
                // establish how wide they need to be
                if (_table.NumberOfColumnHeaderLevels > 0)
                {
                    // The repeated row-header columns are measured through the header tree, so
                    // their width includes any wider headers above them. The width is reserved
                    // again on every page.
                    requiredWidthForRowHeaders = GetMinimumRequiredHeadersWidth(g, 0, 0, _table.NumberOfLeftmostColumnsToUseAsRowHeaders - 1);
                }
                else
                {
                    // if there aren't any column headers, simply add up the widths of those columns
                    for (int i = 0; i < _table.NumberOfLeftmostColumnsToUseAsRowHeaders; i++)
                    {
                        requiredWidthForRowHeaders += _columnsWidth[i];
                    }
                }

                requiredWidthForRowHeaders += _spaceAfterColumnHeaders;
            }

            // we want to repeat the rowheaders on every page, so we add that expected size at the start
            float currentCellX = requiredWidthForRowHeaders;

            //now there are a number of cases for column headers - 
            // if there aren't any column headers, see how many columns will fit
            if (_table.NumberOfColumnHeaderLevels > 0)
            {
                // what size do the headers need to grow, if we were to include the columns we've got here?
                while (_endColumn < (_table.NumberOfDataColumns - 1))
                {
                    // get the potential size if we added another header
                    float originalDesiredSize = GetMinimumRequiredHeadersWidth(g, 0, _startColumn, _endColumn + 1);

                    // if it's too big, break out
                    if (requiredWidthForRowHeaders + originalDesiredSize < pageBounds.Width)
                    {
                        // if it's not too big, keep going
                        _endColumn++;
                    }
                    else
                    {
                        break;
                    }
                }

                currentCellX = requiredWidthForRowHeaders + GetMinimumRequiredHeadersWidth(g, 0, _startColumn, _endColumn);

                //now go back and arrange the headers to the best size
                ArrangeColumnHeaders();
            }
            else // we're not using column headers
            {
                // iterate through the widths of the column, checking if the page will be overfilled
                currentCellX = requiredWidthForRowHeaders;
                // Without header levels this loop increments _endColumn once past the last column
                // that fits, and the block after it steps back again.
                while (_endColumn < _table.NumberOfDataColumns)
                {
                    // get the width of the column at the end of the current page
                    float cWidth = _columnsWidth[_endColumn];

                    // check if the total desired width is greater than the page width
                    if (currentCellX + cWidth < pageBounds.Width)
                    {
                        // if it's not, move over to the next column and adjust this value
                        _endColumn++;
                        currentCellX += cWidth;
                    }
                    else
                    {
                        break;
                    }
                }

                // we increment it above when we check if it fits
                if (_endColumn > 0)
                {
                    if (_endColumn > (_startColumn))
                    {
                        _endColumn--;
                    }
                }
            }

            // we have now established the number of columns which will be on this page
            // figure out how many of the rows will page, and the resulting required size of the page

            // the default height - we add on the actual values as we iterate through the rows
            float currentRequiredTableHeight = _columnHeadersHeight;

            // see how tall the text in each row will be
            // At least one row goes on each page, so the paging always moves on.
            int lastRowForThisPageForTableValues = Math.Max(1, (int)Math.Floor((double)((pageBounds.Height - _columnHeadersHeight) / _defaultTextHeight)));

            //set the last row for next page.
            _endRow = _startRow + lastRowForThisPageForTableValues;


            //if next page exceeds the last page, set the normal end of the table. The check is required to not have
            //endrow greater than the actual number of rows.
            if (_endRow >= _table.NumberOfRows)
            {
                // _endRow is treated as exclusive from here on: PartialHierarchicalTable uses
                // EndRow - StartRow as its row count.
                _endRow = _table.NumberOfRows;
                lastRowForThisPageForTableValues = _endRow - _startRow;
            }

            currentRequiredTableHeight += (lastRowForThisPageForTableValues) * _defaultTextHeight;
            currentRequiredTableHeight += _defaultHeaderHeight;

            // are we done yet?

            // we're done when we've got to the end of the rows and the end of the columns - the table fits on one page!
            // ^^^ THIS HAPPENS THE FIRST TIME ONLY!
            // otherwise, we put the rows on this page, and then move across the remaining columns until we have done them all

            bool continued = _endRow < _table.NumberOfRows || _endColumn < (_table.NumberOfDataColumns - 1);

            LastPageTableInfo = new PageTableInfo(_startColumn, _endColumn, _startRow, _endRow, new SizeF(currentCellX, currentRequiredTableHeight), continued);
            return LastPageTableInfo;
        }
        #endregion


        #region -------------------------- GET HEADER CELLS --------------------------------------
        /// <summary>
        /// This returns the list once and then clears it, so the next call builds fresh cells from
        /// the current state.
        /// </summary>
        public virtual List<CellInfo> GetHeaderCells(RectangleF bounds)
        {
            // is this the first time being called?
            if (_headerCells == null)
            {
                // create the headers
                CreateCellInfos(bounds);
            }

            var headers = _headerCells;
            // reset the headers so it won't be returned again
            _headerCells = null;
            return headers;
        }
        #endregion

        #region -------------------------- GET DATA CELLS ----------------------------------------
        public virtual List<CellInfo> GetDataCells(RectangleF bounds)
        {
            // is this the first time being called?
            if (_dataCells == null)
            {
                // create the cells
                CreateCellInfos(bounds);
            }

            var data= _dataCells;
            // reset the cells so they won't be returned again
            _dataCells = null;
            return data;
        }
        #endregion
        #endregion

        #region =================================== DEBUG METHODS ==============================
        /// <summary>
        /// Calculate the width of a given column - only for debug purposes
        /// </summary>
        /// <param name="columnNo">the column number of the given column</param>
        /// <returns>The width of the given column</returns>
        internal float GetColumnWidth(int columnNo) => _columnsWidth[columnNo];

        /// <summary>
        /// Calculate the width of a given header cell - only for debug purposes
        /// </summary>
        /// <param name="level">the level of the header</param>
        /// <param name="columnNo">the column of the header</param>
        /// <returns>The width of the given header</returns>
        internal float GetHeaderCellWidth(int level, int columnNo) => _columnHeadersBestWidthByLevelAndColumnNo[level, columnNo];
        #endregion
    }
}
