/// <summary>
/// Names the alarm quantities as integer codes. The sixty-four named quantities run without gaps
/// from 0 to 63, and ALARM_QUANTITY_UNKNOWN sits apart at -1. Casting a stored integer outside -1
/// to 63 to this type gives an unnamed value, not an error.
/// </summary>
public enum AlarmQuantityEnum
{
   /// <summary>
   /// default(AlarmQuantityEnum) is 0, so an unset field or array slot reads as ALARM_QUANTITY_f
   /// rather than this member. Code must assign -1 explicitly to mark a quantity as unknown.
   /// </summary>
   ALARM_QUANTITY_UNKNOWN = -1,
   ALARM_QUANTITY_f = 0,
   ALARM_QUANTITY_U = 1,
   ALARM_QUANTITY_I = 2,
   ALARM_QUANTITY_cfU = 3,
   ALARM_QUANTITY_cfI = 4,
   ALARM_QUANTITY_Uthd = 5,
   ALARM_QUANTITY_Ithd = 6,
   ALARM_QUANTITY_SpwrC = 7,
   ALARM_QUANTITY_SepwrC = 8,
   ALARM_QUANTITY_PpC = 9,
   ALARM_QUANTITY_PmC = 10,
   ALARM_QUANTITY_PFipC = 11,
   ALARM_QUANTITY_PFcpC = 12,
   ALARM_QUANTITY_PFimC = 13,
   ALARM_QUANTITY_PFcmC = 14,
   ALARM_QUANTITY_NipC = 15,
   ALARM_QUANTITY_NcpC = 16,
   ALARM_QUANTITY_NimC = 17,
   ALARM_QUANTITY_NcmC = 18,
   ALARM_QUANTITY_SpwrF = 19,
   ALARM_QUANTITY_SppwrF = 20,
   ALARM_QUANTITY_PpF = 21,
   ALARM_QUANTITY_PmF = 22,
   ALARM_QUANTITY_PppF = 23,
   ALARM_QUANTITY_PpmF = 24,
   ALARM_QUANTITY_DPFipF = 25,
   ALARM_QUANTITY_DPFcpF = 26,
   ALARM_QUANTITY_DPFimF = 27,
   ALARM_QUANTITY_DPFcmF = 28,
   ALARM_QUANTITY_DPFptipF = 29,
   ALARM_QUANTITY_DPFptcpF = 30,
   ALARM_QUANTITY_DPFptimF = 31,
   ALARM_QUANTITY_DPFptcmF = 32,
   ALARM_QUANTITY_QipF = 33,
   ALARM_QUANTITY_QcpF = 34,
   ALARM_QUANTITY_QimF = 35,
   ALARM_QUANTITY_QcmF = 36,
   ALARM_QUANTITY_QpipF = 37,
   ALARM_QUANTITY_QpcpF = 38,
   ALARM_QUANTITY_QpimF = 39,
   ALARM_QUANTITY_QpcmF = 40,
   ALARM_QUANTITY_SnpwrNF = 41,
   ALARM_QUANTITY_SenpwrNF = 42,
   ALARM_QUANTITY_PhpNF = 43,
   ALARM_QUANTITY_PhmNF = 44,
   ALARM_QUANTITY_DINF = 45,
   ALARM_QUANTITY_DVNF = 46,
   ALARM_QUANTITY_DIeNF = 47,
   ALARM_QUANTITY_DVeNF = 48,
   ALARM_QUANTITY_Pstmin = 49,
   ALARM_QUANTITY_Pst = 50,
   ALARM_QUANTITY_Plt = 51,
   ALARM_QUANTITY_Usymm = 52,
   ALARM_QUANTITY_Isymm = 53,
   ALARM_QUANTITY_Usym0 = 54,
   ALARM_QUANTITY_Isym0 = 55,
   ALARM_QUANTITY_Uh = 56,
   ALARM_QUANTITY_Ih = 57,
   ALARM_QUANTITY_Uih = 58,
   ALARM_QUANTITY_Iih = 59,
   ALARM_QUANTITY_Sig1 = 60,
   ALARM_QUANTITY_Sig2 = 61,
   ALARM_QUANTITY_TempC = 62,
   ALARM_QUANTITY_TempF = 63
}
