using System;
using System.Collections;

namespace FenneDor.Data.User.Alert
{
    /// <summary>
    /// One test of an alert: field value, comparison operator, value. The value has the type
    /// WELSAVODataUtils.GetTypeCastedData gives the field, the same type the instrument stores.
    /// </summary>
    public class ConditionUnit
    {
        public int fid;
        public ComparisonOperator compOperator;
        public object value;

        public ConditionUnit(int fid, ComparisonOperator compOperator, object value)
        {
            this.fid = fid;
            this.compOperator = compOperator;
            this.value = value;
        }

        /// <summary>
        /// Whether the field value holds against this unit; a missing field never does.
        /// </summary>
        internal bool IsMet(object fieldValue)
        {
            if (fieldValue == null || value == null)
                return false;

            int result;
            // Numbers of different widths (a stored int against a typed float, say) are compared
            // by value.
            if (fieldValue.GetType() != value.GetType() && fieldValue is IConvertible && value is IConvertible && !(fieldValue is string) && !(value is string))
                result = Convert.ToDouble(fieldValue).CompareTo(Convert.ToDouble(value));
            else
                result = Comparer.DefaultInvariant.Compare(fieldValue, value);

            switch (compOperator)
            {
                case ComparisonOperator.EqualTo: return result == 0;
                case ComparisonOperator.GreaterThan: return result > 0;
                case ComparisonOperator.LessThan: return result < 0;
                case ComparisonOperator.GreaterThanOrEqualTo: return result >= 0;
                case ComparisonOperator.LessThanOrEqualTo: return result <= 0;
                case ComparisonOperator.NotEqualTo: return result != 0;
            }
            return false;
        }
    }
}
