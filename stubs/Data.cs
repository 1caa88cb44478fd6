// Stand-in for the historian access layer's sample types, filled from historian.xml.
namespace Citect.Historian.HistorianAccessLayer.Data
{
    using System;

    /// <summary>
    /// Historian data types, numbered in the order the service maps them.
    /// </summary>
    public enum HistorianDataType
    {
        ds_Byte, ds_Short, ds_Integer, ds_Boolean, ds_Float, DIGITAL, ds_String,
        ANALOG, ds_datetime, ds_minutesecond, ds_hourminute, ds_time, ds_unsignedint, STRING
    }

    /// <summary>
    /// SCADA data types, numbered so that an id means the same kind as in HistorianDataType.
    /// </summary>
    public enum CitectDataType
    {
        ds_byte, ds_unsigned, ds_longlong, ds_realbool, ds_realFloat, ds_real, ds_string, ds_integer, ds_signed, ds_words
    }

    /// <summary>
    /// Raw OPC-style quality; 192 is good.
    /// </summary>
    public enum QualityFlags
    {
        Good = 192
    }

    public class Sample
    {
        public DateTime TimeStamp { get; set; }
    }

    public class VariableSample : Sample
    {
        public Type Type { get; set; }

        public object Value { get; set; }

        public QualityFlags QualityFlags { get; set; }
    }

    public class AlarmSample : Sample
    {
        public string DataSourceName { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string State { get; set; }

        public bool Enabled { get; set; }

        public bool Acknowledged { get; set; }

        public int SubconditionId { get; set; }

        public string Description { get; set; }
    }

    public class TagAggregationResult
    {
        public DateTime IntervalStart { get; set; }

        public DateTime IntervalEnd { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string Average { get; set; }

        public string FirstValue { get; set; }

        public string LastValue { get; set; }

        public string StandardDeviation { get; set; }

        public string Variance { get; set; }

        public int GoodSamplesCount { get; set; }
    }
}
