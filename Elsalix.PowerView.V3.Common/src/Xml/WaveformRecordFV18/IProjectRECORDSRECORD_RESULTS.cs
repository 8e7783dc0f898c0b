/*
 * Internal contract over a waveform record's results element: mostly string values, arrays of v
 * entries for harmonics, interharmonics and scope data, flicker and power-energy elements, plus
 * members to serialize to a string or save to a file.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18
{
    interface IProjectRECORDSRECORD_RESULTS
    {
        string CF_I { get; set; }
        string CF_U { get; set; }
        string f_10s { get; set; }
        string f_200ms { get; set; }
        string f_sampl { get; set; }
        FLICKER[] FLICKER { get; set; }
        v[] HARM_I { get; set; }
        v[] HARM_U { get; set; }
        string IL { get; set; }
        v[] INTER_HARM_I { get; set; }
        v[] INTER_HARM_U { get; set; }
        string MAX12_I { get; set; }
        string MAX12_U { get; set; }
        string MIN12_I { get; set; }
        string MIN12_U { get; set; }
        string PEAK_I { get; set; }
        string PEAK_U { get; set; }
        string PHASE_I { get; set; }
        string PHASE_U { get; set; }
        POWER_ENERGY POWER_ENERGY { get; set; }
        POWER_ENERGY_CURRENT POWER_ENERGY_CURRENT { get; set; }
        POWER_ENERGY_LAST POWER_ENERGY_LAST { get; set; }
        /// <summary>
        /// The void overload reports no outcome; the other returns a bool and hands any Exception
        /// back through its out parameter.
        /// </summary>
        void SaveToFile(string fileName);
        bool SaveToFile(string fileName, out System.Exception exception);
        v[] SCOPE_I { get; set; }
        v[] SCOPE_U { get; set; }
        string Serialize();
        string THD_I { get; set; }
        string THD_I_PR { get; set; }
        string THD_U { get; set; }
        string THD_U_PR { get; set; }
        string UL { get; set; }
        tgF tgF { get; set; }
    }
}
