// Stand-in for the remote IoT data platform: its $filter, "NAME OP VALUE [and NAME OP VALUE]...".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace IoTPlatform
{
    public class Filter
    {
        private static readonly Regex Condition = new Regex(@"\G\s*(\S+)\s+(eq|ne|gt|ge|lt|le)\s+('[^']*'|[^\s']\S*)\s*(and\s+|$)");

        private readonly List<Tuple<string, string, object>> conditions = new List<Tuple<string, string, object>>();

        /// <summary>
        /// The filter of that text; no text gives a filter that every record passes.
        /// </summary>
        public static Filter Parse(string text)
        {
            var filter = new Filter();
            if (text == null)
            {
                return filter;
            }
            int position = 0;
            Match match;
            do
            {
                match = Condition.Match(text, position);
                if (!match.Success)
                {
                    throw new PlatformException(400, "the filter does not parse: " + text);
                }
                filter.conditions.Add(Tuple.Create(match.Groups[1].Value, match.Groups[2].Value, ParseValue(match.Groups[3].Value)));
                position = match.Index + match.Length;
            }
            while (match.Groups[4].Length > 0);
            return filter;
        }

        private static object ParseValue(string text)
        {
            double number;
            if (text.StartsWith("'"))
            {
                return text.Substring(1, text.Length - 2);
            }
            switch (text)
            {
                case "true":
                    return true;
                case "false":
                    return false;
                case "null":
                    return null;
            }
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                throw new PlatformException(400, "not a filter value: " + text);
            }
            return number;
        }

        /// <summary>
        /// Whether a point passes: its body as the record, and its date as $date.
        /// </summary>
        public bool Matches(Point point)
        {
            return this.Matches(point.AsObject(), point.Date);
        }

        /// <summary>
        /// Whether a record passes every condition; $date is the point's date where one is given.
        /// </summary>
        public bool Matches(JsonObject record, string date)
        {
            foreach (Tuple<string, string, object> condition in this.conditions)
            {
                JsonNode node = null;
                bool found = condition.Item1 == "$date" && date != null;
                if (found)
                {
                    node = JsonValue.Create(date);
                }
                else if (record == null || !record.TryGetPropertyValue(condition.Item1, out node))
                {
                    return false;
                }
                int? order = Compare(node, condition.Item3);
                bool passes;
                switch (condition.Item2)
                {
                    case "eq": passes = order == 0; break;
                    case "ne": passes = order != 0; break;
                    case "gt": passes = order > 0; break;
                    case "ge": passes = order >= 0; break;
                    case "lt": passes = order < 0; break;
                    default: passes = order <= 0; break;
                }
                if (!passes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The order of a property against a value of the same kind; null where the kinds differ.
        /// </summary>
        private static int? Compare(JsonNode node, object value)
        {
            JsonValueKind kind = node == null ? JsonValueKind.Null : node.GetValueKind();
            if (value == null || kind == JsonValueKind.Null)
            {
                return value == null && kind == JsonValueKind.Null ? 0 : (int?)null;
            }
            if (value is double && kind == JsonValueKind.Number)
            {
                return node.GetValue<double>().CompareTo((double)value);
            }
            if (value is string && kind == JsonValueKind.String)
            {
                return Math.Sign(string.CompareOrdinal(node.GetValue<string>(), (string)value));
            }
            if (value is bool && (kind == JsonValueKind.True || kind == JsonValueKind.False))
            {
                return (kind == JsonValueKind.True).CompareTo((bool)value);
            }
            return null;
        }
    }
}
