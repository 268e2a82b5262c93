namespace FenneDor.Utils
{
    /// <summary>
    /// Kind of a formula token (Expression.cs): a number, a {fid} variable, an operator, or a
    /// parenthesis.
    /// </summary>
    public enum TokenType
    {
        Constant,
        Variable,
        Operator,
        Special
    }
}
