/*
 * Alert enumerations: the action an alert performs, its status, and the operator used to compare
 * values, each with explicit numbers.
 */
namespace FenneDor.Data.User.Alert
{
    public enum AlertAction
    {
        ShowMessage = 0,
        SendEmailTo = 1,
        PlaySoundFile = 2,
        ExecuteCommand = 3
    }

    public enum AlertStatus
    {
        Active = 0,
        Inactive = 1,
        ConditionMet = 2
    }

    public enum ComparisonOperator
    {
        EqualTo = 0,
        GreaterThan = 1,
        LessThan = 2,
        GreaterThanOrEqualTo = 3,
        LessThanOrEqualTo = 4,
        NotEqualTo = 5
    }
}
