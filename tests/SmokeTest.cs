using Xunit;
public class SmokeTest : GameTest
{
    [Fact]
    public void Solves()
    {
        PlayLevel(1);
        for (int i = 0; i < 6; i++) Run("click BT_1Right", "wait 0.4");
        Run("wait 5");
        Assert.Equal("x 4", Label("Label_Complete"));
    }
}
