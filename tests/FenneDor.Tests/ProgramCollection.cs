using Xunit;

namespace FenneDor.Tests
{
    /// <summary>The program keeps its state in statics, so its tests run one after another.</summary>
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection
    {
    }
}
