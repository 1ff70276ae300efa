// Stand-in for DevExpress.Data.Filtering (commercial DevExpress library): filter criteria that grids take, built
// in code or parsed from text such as "[Field] == 'a' AND [Other] >= 'b'", and written back as text by ToString.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Only these three comparisons exist in this stub, while DevExpress also defines NotEqual,
    /// Greater, Less and arithmetic kinds, so criteria using those cannot be built here.
    /// </summary>
    public enum BinaryOperatorType
    {
        Equal,
        LessOrEqual,
        GreaterOrEqual
    }

    public abstract class CriteriaOperator
    {
        /// <summary>Parses comparisons of a [property] with a quoted value, joined with AND.</summary>
        public static CriteriaOperator Parse(string criteria)
        {
            // Only a [property], then ==, =, <= or >=, then a single-quoted value, with such
            // comparisons joined by AND, is read here; DevExpress parses a full criteria language
            // with OR, NOT, functions and unquoted numbers, which this stub rejects with a
            // FormatException.
            var operands = new List<CriteriaOperator>();
            int pos = 0;
            do
            {
                string property = ReadProperty(criteria, ref pos);
                BinaryOperatorType type = ReadOperator(criteria, ref pos);
                operands.Add(new BinaryOperator(property, ReadValue(criteria, ref pos), type));
            }
            while (ReadAnd(criteria, ref pos));
            SkipSpaces(criteria, ref pos);
            if (pos < criteria.Length)
            {
                throw new FormatException("Unexpected text in criteria at " + pos + ": " + criteria);
            }
            return And(operands);
        }

        /// <summary>Joins the operands with AND; none gives null and one gives itself.</summary>
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands)
        {
            var list = operands.Where(o => !ReferenceEquals(o, null)).ToList();
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(list);
        }

        private static void SkipSpaces(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        private static string ReadProperty(string s, ref int pos)
        {
            SkipSpaces(s, ref pos);
            int end = pos < s.Length && s[pos] == '[' ? s.IndexOf(']', pos) : -1;
            if (end < 0)
            {
                throw new FormatException("A [property] expected in criteria at " + pos + ": " + s);
            }
            string name = s.Substring(pos + 1, end - pos - 1);
            pos = end + 1;
            return name;
        }

        private static BinaryOperatorType ReadOperator(string s, ref int pos)
        {
            SkipSpaces(s, ref pos);
            foreach (var op in new[] { "==", "<=", ">=", "=" })
            {
                if (string.CompareOrdinal(s, pos, op, 0, op.Length) == 0)
                {
                    pos += op.Length;
                    return op[0] == '<' ? BinaryOperatorType.LessOrEqual : op[0] == '>' ? BinaryOperatorType.GreaterOrEqual : BinaryOperatorType.Equal;
                }
            }
            throw new FormatException("A comparison operator expected in criteria at " + pos + ": " + s);
        }

        private static string ReadValue(string s, ref int pos)
        {
            SkipSpaces(s, ref pos);
            if (pos >= s.Length || s[pos] != '\'')
            {
                throw new FormatException("A quoted value expected in criteria at " + pos + ": " + s);
            }
            var value = new StringBuilder();
            for (pos++; pos < s.Length; pos++)
            {
                if (s[pos] == '\'')
                {
                    if (pos + 1 < s.Length && s[pos + 1] == '\'')
                    {
                        pos++;
                    }
                    else
                    {
                        pos++;
                        return value.ToString();
                    }
                }
                value.Append(s[pos]);
            }
            throw new FormatException("Unclosed quoted value in criteria: " + s);
        }

        private static bool ReadAnd(string s, ref int pos)
        {
            SkipSpaces(s, ref pos);
            if (pos + 3 <= s.Length && string.Compare(s, pos, "AND", 0, 3, StringComparison.OrdinalIgnoreCase) == 0
                && (pos + 3 == s.Length || char.IsWhiteSpace(s[pos + 3])))
            {
                pos += 3;
                return true;
            }
            return false;
        }
    }

    /// <summary>Compares a property of a row with a value.</summary>
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
        {
            PropertyName = propertyName;
            Value = value;
            OperatorType = type;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public BinaryOperatorType OperatorType { get; private set; }

        public override string ToString()
        {
            string op = OperatorType == BinaryOperatorType.LessOrEqual ? "<=" : OperatorType == BinaryOperatorType.GreaterOrEqual ? ">=" : "=";
            string value = Value is string text ? "'" + text.Replace("'", "''") + "'" : Convert.ToString(Value, CultureInfo.InvariantCulture);
            return "[" + PropertyName + "] " + op + " " + value;
        }
    }

    /// <summary>Operands joined with AND.</summary>
    public class GroupOperator : CriteriaOperator
    {
        /// <summary>
        /// There is no GroupOperatorType here, so operands are always joined with AND, while a
        /// DevExpress GroupOperator can also join them with OR.
        /// </summary>
        public GroupOperator(IEnumerable<CriteriaOperator> operands)
        {
            Operands = operands.ToList();
        }

        public IList<CriteriaOperator> Operands { get; private set; }

        public override string ToString()
        {
            return string.Join(" And ", Operands.Select(o => o.ToString()));
        }
    }
}
