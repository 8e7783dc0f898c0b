/*
 * Holds the transformer data and the statistical method entered for a KOREAN_V2 report. Each
 * setter stores the value and raises a property-change notification. The report generator reads
 * the capacity for the maximum-power check and the Trafo_Data text, the impedance and load current
 * for the short-circuit and TDD calculations, and the method to choose the unbalance calculator
 * and formula text.
 */
using Elsalix.PowerView.Reporting.Korean.Resources;
using System.ComponentModel;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
   public class KoreanV2ReportSettings : NotifyPropertyChangedBase
   {
      /// <summary>
      /// Defaults to JobRegulatory, one of the two methods the generator accepts.
      /// </summary>
      public KoreanV2ReportSettings()
      {
         StatisticalMethod = StatisticalMethod.JobRegulatory;
      }

      private string _transformerName;
      [CustomCategory("trafo")]
      [CustomDisplayName("TrafoName")]
      [RefreshProperties(RefreshProperties.All)]
      public string TransformerName
      {
         get
         {
            return _transformerName;
         }

         set
         {
            _transformerName = value;
            OnPropertyChanged(nameof(TransformerName));
         }
      }

      /// <summary>
      /// Compared directly with the peak power after it is rescaled to kilo, so it must be entered
      /// in that prefix.
      /// </summary>
      private double _transformerCapacity;
      [CustomCategory("trafo")]
      [CustomDisplayName("TrafoCap")]
      [RefreshProperties(RefreshProperties.All)]
      public double TransformerCapacity
      {
         get
         {
            return _transformerCapacity;
         }

         set
         {
            _transformerCapacity = value;
            OnPropertyChanged(nameof(TransformerCapacity));
         }
      }

      /// <summary>
      /// Passed unchanged to the short-circuit current calculation.
      /// </summary>
      private double _transformerImpedance;
      [CustomCategory("trafo")]
      [CustomDisplayName("ImpedanceUnit")]
      [RefreshProperties(RefreshProperties.All)]
      public double TransformerImpedance
      {
         get
         {
            return _transformerImpedance;
         }

         set
         {
            _transformerImpedance = value;
            OnPropertyChanged(nameof(TransformerImpedance));
         }
      }

      /// <summary>
      /// Used three times by the generator: for the short-circuit current, the TDD calculator and
      /// the harmonics evaluator.
      /// </summary>
      private double _transformerLoadCurr;
      [CustomCategory("trafo")]
      [CustomDisplayName("LoadCurrentUnit")]
      [RefreshProperties(RefreshProperties.All)]
      public double TransformerLoadCurr
      {
         get
         {
            return _transformerLoadCurr;
         }

         set
         {
            _transformerLoadCurr = value;
            OnPropertyChanged(nameof(TransformerLoadCurr));
         }
      }

      /// <summary>
      /// The generator accepts only JobRegulatory and Iec61000_4_30 and throws
      /// NotSupportedException for any other value.
      /// </summary>
      private StatisticalMethod _statisticalMethod;
      [CustomCategory("trafo")]
      [CustomDisplayName("StatisticalMethod")]
      [TypeConverter(typeof(EnumTypeConverter))]
      [RefreshProperties(RefreshProperties.All)]
      public StatisticalMethod StatisticalMethod
      {
         get
         {
            return _statisticalMethod;
         }

         set
         {
            _statisticalMethod = value;
            OnPropertyChanged(nameof(StatisticalMethod));
         }
      }
   }
}
