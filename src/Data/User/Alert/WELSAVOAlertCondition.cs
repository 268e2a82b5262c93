using System.Collections.Generic;

namespace FenneDor.Data.User.Alert
{
    /// <summary>
    /// The condition of an alert: it is met when every one of its units holds.
    /// </summary>
    public class WELSAVOAlertCondition
    {
        private List<ConditionUnit> conditionUnits = new List<ConditionUnit>();

        public List<ConditionUnit> ConditionUnits
        {
            get { return conditionUnits; }
        }
    }
}
