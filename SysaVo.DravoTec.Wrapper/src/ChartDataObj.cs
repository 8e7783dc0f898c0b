/*
 * Gives two-index access to chart data: each read or write of [series, point] goes straight to the
 * IDataArray supplied at construction, with no range check here.
 */
using System;
using DravoTec.WinForms;
using DravoTec.WinForms.Adornments;

namespace SysaVo.DravoTec.Wrapper
{
    public class ChartDataObj
    {
        private IDataArray m_dataArray;

        public ChartDataObj(IDataArray dataArray)
        {
            m_dataArray = dataArray;
        }

        public Double this[int series, int point]
        {
            get
            {
                return m_dataArray[series, point];
            }
            set
            {
                m_dataArray[series, point] = value;
            }
        }
    }

}
