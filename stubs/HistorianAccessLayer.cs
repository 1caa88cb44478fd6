// Stand-in for the historian access layer: users, published folders, time series and alarms
// read from historian.xml next to the program, in place of the historian's SQL Server databases.
namespace Citect.Historian.HistorianAccessLayer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using Citect.Historian.HistorianAccessLayer.Configuration;
    using Citect.Historian.HistorianAccessLayer.Data;
    using Attribute = Citect.Historian.HistorianAccessLayer.Configuration.Attribute;

    internal static class Store
    {
        private static XElement _document;

        internal static XElement Document
        {
            get { return _document ?? (_document = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "historian.xml"))); }
        }

        internal static XElement RootFolder
        {
            get { return Document.Element("folder"); }
        }

        /// <summary>
        /// The sample elements of one tag or alarm (kind) of a data source, in time order.
        /// </summary>
        internal static IEnumerable<XElement> Samples(string kind, string dataSource, string name, DateTime from, DateTime to)
        {
            return Document.Elements("dataSource").Where(d => (string)d.Attribute("name") == dataSource)
                .Elements(kind).Where(e => (string)e.Attribute("name") == name).Elements("sample")
                .Where(s => (DateTime)s.Attribute("time") >= from && (DateTime)s.Attribute("time") <= to)
                .OrderBy(s => (DateTime)s.Attribute("time"));
        }

        /// <summary>
        /// Records first to last of a list, counted from 1.
        /// </summary>
        internal static Sample[] Records(IEnumerable<Sample> samples, long first, long last)
        {
            return samples.Skip((int)first - 1).Take((int)(last - first + 1)).ToArray();
        }
    }

    public class User
    {
        private readonly string[] _folders;

        private User(string[] folders)
        {
            _folders = folders;
        }

        public static User Authenticate(string userName, string password)
        {
            XElement user = Store.Document.Elements("user").FirstOrDefault(u => (string)u.Attribute("name") == userName);
            if (user == null)
            {
                throw new ConfigurationStoreElementNotFoundException("Unknown user " + userName);
            }

            if ((string)user.Attribute("password") != password)
            {
                throw new ConfigurationStorePermissionDeniedException("Wrong password for user " + userName);
            }

            return new User(((string)user.Attribute("folders")).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// The folder at path, named by the path as given, with its attributes and the subfolders
        /// this user may see.
        /// </summary>
        public AttributeFolder RetrievePublishedMultiAttributesForWebService(string path)
        {
            XElement folder = Store.RootFolder;
            foreach (string name in Segments(path))
            {
                folder = folder.Elements("folder").FirstOrDefault(f => (string)f.Attribute("name") == name);
                if (folder == null)
                {
                    throw new ConfigurationStoreElementNotFoundException("Folder not found: " + path);
                }

                if (folder.Parent == Store.RootFolder && !_folders.Contains(name))
                {
                    throw new ConfigurationStorePermissionDeniedException("Permission denied: " + path);
                }
            }

            return new AttributeFolder
            {
                Name = path,
                Description = (string)folder.Attribute("description"),
                Attributes = folder.Elements("attribute").Select(a => new Attribute(a)).ToArray(),
                AttributeFolders = folder.Elements("folder")
                    .Where(f => folder != Store.RootFolder || _folders.Contains((string)f.Attribute("name")))
                    .Select(f => new AttributeFolder { Name = (string)f.Attribute("name"), Description = (string)f.Attribute("description") }).ToArray()
            };
        }

        public Attribute[] RetrievePublishedAttributesFromPath(string path)
        {
            string fullPath = String.Join("/", Segments(path));
            Attribute[] attributes = AllAttributes().Where(a => a.FullPath == fullPath).ToArray();
            if (attributes.Any(a => !MaySee(a)))
            {
                throw new ConfigurationStorePermissionDeniedException("Permission denied: " + path);
            }

            return attributes;
        }

        /// <summary>
        /// One folder holding the attributes of the given format, from every folder this user may
        /// see, whose names match pattern ("*" matches any text).
        /// </summary>
        public AttributeFolder RetrievePublishedAttributes(string pattern, DataFormat format)
        {
            Regex name = new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*") + "$");
            return new AttributeFolder
            {
                Name = pattern,
                Attributes = AllAttributes().Where(a => MaySee(a) && a.DataFormat == format && name.IsMatch(a.Name)).ToArray(),
                AttributeFolders = new AttributeFolder[0]
            };
        }

        private static IEnumerable<Attribute> AllAttributes()
        {
            return Store.RootFolder.Descendants("attribute").Select(a => new Attribute(a));
        }

        private bool MaySee(Attribute attribute)
        {
            return _folders.Contains(attribute.FullPath.Split('/')[0]);
        }

        private static IEnumerable<string> Segments(string path)
        {
            string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return segments.Length > 0 && segments[0] == (string)Store.RootFolder.Attribute("name") ? segments.Skip(1) : segments;
        }
    }

    public class TimeSeries : IDisposable
    {
        public Sample[] Read(string dataSource, string source, DateTime from, DateTime to, int maxSamples, string section)
        {
            IEnumerable<Sample> samples = Store.Samples("tag", dataSource, source, from, to).Select(s =>
            {
                object value = Value(s.Attribute("value"), (string)s.Attribute("type"));
                return new VariableSample { TimeStamp = (DateTime)s.Attribute("time"), Type = value.GetType(), Value = value, QualityFlags = (QualityFlags)(int)s.Attribute("quality") };
            });
            return (maxSamples > 0 ? samples.Take(maxSamples) : samples).ToArray();
        }

        private static object Value(XAttribute value, string type)
        {
            switch (type)
            {
                case "double":
                    return (double)value;
                case "bool":
                    return (bool)value;
                default:
                    return (string)value;
            }
        }

        public Sample[] ReadWithRecordLimits(string dataSource, string source, DateTime from, DateTime to, long first, long last, string section)
        {
            return Store.Records(Read(dataSource, source, from, to, 0, section), first, last);
        }

        /// <summary>
        /// One result for each whole period from "from" to "to", over the good numeric samples in it.
        /// </summary>
        public TagAggregationResult[] ReadAggregated(string dataSource, string source, DateTime from, DateTime to, string periodMinutes, int timeout)
        {
            VariableSample[] samples = Read(dataSource, source, from, to, 0, null).Cast<VariableSample>()
                .Where(s => s.QualityFlags == QualityFlags.Good && s.Value is double).ToArray();
            int period = int.Parse(periodMinutes, CultureInfo.InvariantCulture);
            List<TagAggregationResult> results = new List<TagAggregationResult>();
            for (DateTime start = from; start.AddMinutes(period) <= to; start = start.AddMinutes(period))
            {
                double[] values = samples.Where(s => s.TimeStamp >= start && s.TimeStamp < start.AddMinutes(period)).Select(s => (double)s.Value).ToArray();
                TagAggregationResult result = new TagAggregationResult { IntervalStart = start, IntervalEnd = start.AddMinutes(period), GoodSamplesCount = values.Length };
                if (values.Length > 0)
                {
                    double average = values.Average();
                    double variance = values.Sum(v => (v - average) * (v - average)) / values.Length;
                    result.MinValue = values.Min().ToString();
                    result.MaxValue = values.Max().ToString();
                    result.Average = average.ToString();
                    result.FirstValue = values.First().ToString();
                    result.LastValue = values.Last().ToString();
                    result.StandardDeviation = Math.Sqrt(variance).ToString();
                    result.Variance = variance.ToString();
                }
                else
                {
                    result.MinValue = result.MaxValue = result.Average = result.FirstValue = result.LastValue = result.StandardDeviation = result.Variance = String.Empty;
                }

                results.Add(result);
            }

            return results.ToArray();
        }

        public void Dispose()
        {
        }
    }

    public class Alarm
    {
        public string[] ReadAlarmTypes()
        {
            return Store.Document.Descendants("alarm").Elements("sample").Select(s => (string)s.Attribute("type")).Distinct().ToArray();
        }

        /// <summary>
        /// The latest sample of each alarm whose type is in types and whose time is at or after
        /// fromTicks; map["dataSource/name"] is that sample's time in ticks.
        /// </summary>
        public AlarmSample[] ReadFilteredAlarms(long fromTicks, string[] types, out Dictionary<string, long> map)
        {
            map = new Dictionary<string, long>();
            List<AlarmSample> latest = new List<AlarmSample>();
            foreach (XElement alarm in Store.Document.Elements("dataSource").Elements("alarm"))
            {
                AlarmSample sample = Samples((string)alarm.Parent.Attribute("name"), (string)alarm.Attribute("name"), DateTime.MinValue, DateTime.MaxValue).LastOrDefault();
                if (sample != null && types.Contains(sample.Type) && sample.TimeStamp.Ticks >= fromTicks)
                {
                    map[sample.DataSourceName + "/" + sample.Name] = sample.TimeStamp.Ticks;
                    latest.Add(sample);
                }
            }

            return latest.ToArray();
        }

        public int ReadAlarmSamplesCount(string dataSource, string name, DateTime from, DateTime to)
        {
            return Samples(dataSource, name, from, to).Count();
        }

        public Sample[] ReadWithRecordLimits(string dataSource, string name, DateTime from, DateTime to, long first, long last, string section)
        {
            return Store.Records(Samples(dataSource, name, from, to), first, last);
        }

        private static IEnumerable<AlarmSample> Samples(string dataSource, string name, DateTime from, DateTime to)
        {
            return Store.Samples("alarm", dataSource, name, from, to).Select(s => new AlarmSample
            {
                DataSourceName = dataSource,
                Name = name,
                TimeStamp = (DateTime)s.Attribute("time"),
                Type = (string)s.Attribute("type"),
                State = (string)s.Attribute("state"),
                Enabled = (bool)s.Attribute("enabled"),
                Acknowledged = (bool)s.Attribute("acknowledged"),
                SubconditionId = (int)s.Attribute("subconditionId"),
                Description = (string)s.Attribute("description")
            });
        }
    }
}
