/*
 * Reads every instance of a WMI class on the local machine and turns each one into a new T.
 * Collect builds the class path from T's type name, creates one T per returned object and hands it
 * to the derived SetProperties, which copies values across through ConvertValue. ConvertValue
 * casts each raw value to the target type. The exception is a non-null value bound for DateTime?,
 * which ToDateTime parses from DMTF text and shifts into local time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Management;

namespace Belnotro.InfoCollector
{
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "WMI", Justification = "WMI is an acronym for Windows Management Interface.")]
    public abstract class WMICollector<T>
        where T : new()
    {
        /// <summary>
        /// Called once per WMI object on a freshly constructed instance; overrides copy the wanted
        /// property values onto it.
        /// </summary>
        protected abstract void SetProperties(T instance, ManagementObject managementObject);

        internal T[] Collect()
        {
            // The WMI class is chosen by T's name, e.g. PhysicalMemory gives
            // \\.\ROOT\CIMV2:Win32_PhysicalMemory, so renaming T changes which class is queried.
            string path = string.Concat(@"\\.\ROOT\CIMV2:Win32_", typeof(T).Name);

            ManagementClass managementClass = new ManagementClass(path);

            ManagementObjectCollection instances = managementClass.GetInstances();

            List<T> result = new List<T>();

            // With no instances the loop body never runs and an empty array is returned; errors
            // raised by WMI are not caught here and reach the caller.
            foreach (ManagementObject managementObject in instances)
            {

                T instance = new T();
                
                SetProperties(instance, managementObject);

                result.Add(instance);
            }
            return result.ToArray();
        }

        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Type parameter is used to perform casting, this leaves all type conversion outside of generated code.")]
        protected TConvert ConvertValue<TConvert>(object value)
        {
            // Apart from DateTime?, the cast below is an unboxing one, so TConvert must be the
            // exact boxed type of the WMI value or its nullable form; a null value yields null for
            // strings and nullable types.
            if (typeof(TConvert) == typeof(DateTime?) && value != null)
            {
                return (TConvert)(object)ToDateTime((string)value);
            }
            else
            {
                return (TConvert)value;
            }
        }

        /// <summary>
        /// Expects the 25-character DMTF form yyyymmddHHMMSS.mmmmmmsUUU; a field written as
        /// asterisks keeps the matching DateTime.MinValue part, e.g. year 1 or hour 0.
        /// </summary>
        private static DateTime ToDateTime(string dmtfDate)
        {
            IFormatProvider formatProvider = CultureInfo.InvariantCulture;
            int year = DateTime.MinValue.Year;
            int month = DateTime.MinValue.Month;
            int day = DateTime.MinValue.Day;
            int hour = DateTime.MinValue.Hour;
            int minute = DateTime.MinValue.Minute;
            int second = DateTime.MinValue.Second;
            long ticks = 0;
            string dmtf = dmtfDate;
            DateTime tempDate = DateTime.MinValue;
            string tempString = string.Empty;

            if (dmtf == null)
            {
                throw new ArgumentOutOfRangeException("dmtfDate");
            }

            if (dmtf.Length == 0)
            {
                throw new ArgumentOutOfRangeException("dmtfDate");
            }

            if (dmtf.Length != 25)
            {
                throw new ArgumentOutOfRangeException("dmtfDate");
            }

            try
            {
                tempString = dmtf.Substring(0, 4);

                if ("****" != tempString)
                {
                    year = int.Parse(tempString, formatProvider);
                }

                tempString = dmtf.Substring(4, 2);

                if ("**" != tempString)
                {
                    month = int.Parse(tempString, formatProvider);
                }

                tempString = dmtf.Substring(6, 2);

                if ("**" != tempString)
                {
                    day = int.Parse(tempString, formatProvider);
                }

                tempString = dmtf.Substring(8, 2);

                if ("**" != tempString)
                {
                    hour = int.Parse(tempString, formatProvider);
                }

                tempString = dmtf.Substring(10, 2);

                if ("**" != tempString)
                {
                    minute = int.Parse(tempString, formatProvider);
                }

                tempString = dmtf.Substring(12, 2);

                if ("**" != tempString)
                {
                    second = int.Parse(tempString, formatProvider);
                }

                // The six microsecond digits after the '.' at index 14 become ticks at ten per
                // microsecond, e.g. "123456" gives 1,234,560 ticks.
                tempString = dmtf.Substring(15, 6);

                if ("******" != tempString)
                {
                    ticks = long.Parse(tempString, formatProvider) * 10;
                }

                if (year < 0 || month < 0 || day < 0 || hour < 0 || minute < 0 || minute < 0 || second < 0 || ticks < 0)
                {
                    throw new ArgumentOutOfRangeException("dmtfDate");
                }
            }
            catch (Exception e)
            {
                // Any parsing error is rethrown as ArgumentOutOfRangeException carrying the
                // original message, so callers see a single exception type.
                throw new ArgumentOutOfRangeException(null, e.Message);
            }
            // Field values outside their range, such as month 13, fail here in the DateTime
            // constructor, outside the catch above.
            tempDate = new DateTime(year, month, day, hour, minute, second, 0);
            tempDate = tempDate.AddTicks(ticks);
            TimeSpan timeZoneTimeSpan = new TimeSpan(0);

            if (dmtfDate != null)
            {
                TimeZone timeZoneCurrent = TimeZone.CurrentTimeZone;
                // Local UTC offset for the parsed moment; tickOffset below holds it in whole
                // minutes.
                timeZoneTimeSpan = timeZoneCurrent.GetUtcOffset(tempDate);
            }
            int tzOffset = 0;
            int tzSpan = 0;
            long tickOffset = timeZoneTimeSpan.Ticks / TimeSpan.TicksPerMinute;
            tempString = dmtf.Substring(22, 3);

            if (tempString != "******")
            {
                // Index 21 holds the sign, so int.Parse yields a signed offset in minutes, e.g.
                // "+060" gives 60.
                tempString = dmtf.Substring(21, 4);

                try
                {
                    tzOffset = int.Parse(tempString, formatProvider);
                }
                catch (Exception e)
                {
                    throw new ArgumentOutOfRangeException(null, e.Message);
                }
                // Adds the local offset minus the source offset, e.g. local 120 and source 60 add
                // 60 minutes, moving the time into local time.
                tzSpan = (int)tickOffset - tzOffset;
                tempDate = tempDate.AddMinutes(tzSpan);
            }

            return tempDate;
        }
    }
}
