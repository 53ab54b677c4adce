/*
 * Describes one named condition with its value, value type, comparison kind and combining
 * operator; SQLSerializer passes lists of these to stored procedure calls. Every constructor
 * chains to the five-argument one, which defaults the comparison to EQUAL, the operator to AND,
 * and the type to the value's runtime type. MakeParamsUnique rewrites FilterWhereName so that
 * filters sharing a name get distinct parameter names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Serialization.Helper
{
    [Serializable]
    public class Filter
    {
        private string _filterWhereName;

        /// <summary>
        /// The filter name is used as key for select object and its property values
        /// </summary>
        public string FilterName { get; set; }

        public Type ValueType { get; set; }

        public object FilterValue { get; set; }

        public FilterType FilterType { get; set; }

        public string OperatorGroupName { get; set; }

        public OperatorType Operator { get; set; }

        /// <summary>
        /// The filter name is used as key for select object and its property values
        /// </summary>
        public string FilterWhereName
        {
            get
            {
                // Falls back to FilterName whenever the stored name passes IsNullOrTrimmedEmpty,
                // so a fresh filter's where-name mirrors its name.
                if (_filterWhereName.IsNullOrTrimmedEmpty())
                    return FilterName;
                return _filterWhereName;
            }
            set { _filterWhereName = value; }
        }


        public Filter(string filterName, object filterValue)
            : this(filterName, filterValue, FilterType.EQUAL)
        { }

        /// <summary>
        /// A null value has no runtime type, so string is assumed.
        /// </summary>
        public Filter(string filterName, object filterValue, FilterType filterType)
            : this(filterName, filterValue != null ? filterValue.GetType() : typeof(string), filterValue, filterType)
        { }

        public Filter(string filterName, object filterValue, FilterType filterType, OperatorType operatorType)
            : this(filterName, filterValue != null ? filterValue.GetType() : typeof(string), filterValue, filterType, operatorType)
        { }

        public Filter(string filterName, Type type, object filterValue)
            : this(filterName, type, filterValue, FilterType.EQUAL)
        { }


        public Filter(string filterName, Type type, object filterValue, FilterType filterType)
            : this(filterName, type, filterValue, filterType, OperatorType.AND)
        { }


        public Filter(string filterName, Type type, object filterValue, FilterType filterType, OperatorType operatorType)
        {
            FilterName = filterName;
            ValueType = type;
            FilterValue = filterValue;
            FilterType = filterType;
            Operator = operatorType;
        }

        /// <summary>
        /// Makes the params unique.
        /// </summary>
        /// <param name="filters">The filters.</param>
        public static void MakeParamsUnique(IEnumerable<Filter> filters)
        {
            if (filters == null)
                return;

            // One counter is shared by all names, so suffixes keep rising across groups: A, A, B,
            // B become A1, A2, B3, B4.
            var i = 0;

            // The sequence is enumerated again for every item, so it must yield the same Filter
            // objects each time.
            foreach (var filter in filters)
            {
                if (filter == null)
                    continue;

                // Counts entries with the same FilterName, ignoring case, but only while this
                // filter's where-name still equals its name. A filter with an explicit different
                // where-name matches none and keeps it. With three filters named Id, each one sees
                // a count of 3 and they become Id1, Id2 and Id3.
                if (filters.Count(filt => filt != null && string.Equals(filt.FilterName, filter.FilterName, StringComparison.InvariantCultureIgnoreCase) && string.Equals(filt.FilterName, filter.FilterWhereName, StringComparison.InvariantCultureIgnoreCase)) <= 1)
                    continue;

                var paramName = string.Format("{0}{1}", filter.FilterName, ++i);

                // Only the where-name changes; FilterName stays as it was, so the count test above
                // still matches the remaining filters.
                filter.FilterWhereName = paramName;
            }
        }
    }
}
