namespace FenneDor.Utils
{
    /// <summary>
    /// Arithmetic of an operator token (Expression.cs).
    /// </summary>
    public enum Operation
    {
        Addition,
        Subtraction,
        Multiplication,
        Division
    }
}
