#if FrameworkCF
#else
#endif
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
#if !FrameworkCF
    /// <summary>
    /// Provides methods for defining automatic data compaction and accessing system formulas.
    /// </summary>
#endif
    public sealed class CompactFormulas
    {

        private CompactFormulas()
        {
        }
        #region Definition of system compaction formulas
        static double MinValue(IDataArray data,int series, int startIndex, int endIndex)
        {
            double retval = double.PositiveInfinity;
            for (int i = startIndex; i <= endIndex; ++i)
            {
                double val = data[series, i];
                if (val < retval)
                    retval = val;
            }
            return retval;     
        }
        static double MaxValue(IDataArray data,int series, int startIndex, int endIndex)
        {
            double retval = double.NegativeInfinity;
            for (int i = startIndex; i <= endIndex; ++i)
            {
                double val = data[series, i];
                if (val > retval)
                    retval = val;
            }
            return retval;           
        }
        static double Avg(IDataArray data,int series, int startIndex, int endIndex)
        {
            double retval = 0;
            for (int i = startIndex; i <= endIndex; ++i)
                retval += data[series,i];
            return retval / (endIndex - startIndex + 1);            
        }
        static double FirstValue(IDataArray data, int series, int startIndex, int endIndex)
        {
            return data[series, startIndex];            
        }
        static double LastValue(IDataArray data, int series, int startIndex, int endIndex)
        {
            return data[series, endIndex];            
        }
        static double HLC(IDataArray data, int series, int startIndex, int endIndex)
        {
            if (series == 0)
                return MinValue(data, 0, startIndex, endIndex);
            else if (series == 2)
                return MaxValue(data, 2, startIndex, endIndex);
            else
                return LastValue(data, series, startIndex, endIndex);            
        }
        static double OHLC(IDataArray data, int series, int startIndex, int endIndex)
        {    
            if (series == 0)
                return MinValue(data, 0, startIndex, endIndex);
            else if (series == 3)
                return MaxValue(data, 3, startIndex, endIndex);
            else if (series == 1)
                return FirstValue(data, 1, startIndex, endIndex);
            else
                return LastValue(data, series, startIndex, endIndex);            
        }
        #endregion       

        /// <summary>
        /// Provides access to CompactFormulaHandle for Minimum formula.        
        /// </summary>             
        public static CompactFormulaHandler Min
        {
            get { return new CompactFormulaHandler(MinValue); }
        }
        /// <summary>
        /// Provides access to CompactFormulaHandle for Maximum formula.        
        /// </summary>            
        public static CompactFormulaHandler Max
        {
            get { return new CompactFormulaHandler(MaxValue); }
        }
        /// <summary>
        /// Provides access to CompactFormulaHandle for Average formula.        
        /// </summary>  
        public static CompactFormulaHandler Average
        {
            get { return new CompactFormulaHandler(Avg); }
        }
        /// <summary>
        /// Provides access to CompactFormulaHandle for the First formula.        
        /// </summary> 
        public static CompactFormulaHandler First
        {
            get { return new CompactFormulaHandler(FirstValue); }
        }
        /// <summary>
        /// Provides access to CompactFormulaHandle for the Last formula.        
        /// </summary> 
        public static CompactFormulaHandler Last
        {
            get { return new CompactFormulaHandler(LastValue); }
        }
        /// <summary>
        /// Provides access to CompactFormulaHandle for High-Low-Close formula.        
        /// </summary>    
        public static CompactFormulaHandler HiLowClose
        {
            get { return new CompactFormulaHandler(HLC); }
        }
        /// <summary>
        /// Provides access to CompactFormulaHandle for Open-High-Low-Close formula.
        /// </summary>       
        public static CompactFormulaHandler OpenHiLowClose
        {
            get { return new CompactFormulaHandler(OHLC); }
        }
    }
}
