using Xunit;
public class SmokeTests
{
    [Fact]
    public void StandInOpens()
    {
        using (var c = Torvaza.Stubs.StandInData.Open("smoke")) { Assert.Equal(System.Data.ConnectionState.Open, c.State); }
    }
}
