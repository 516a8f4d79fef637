using Xunit;

namespace Brarovo.Front.Api.SoltaRel.Tests;

public class WrapperTests
{
    [Fact]
    public void Placeholder() => Assert.True(true);
}
