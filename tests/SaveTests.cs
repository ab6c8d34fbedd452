using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void AesEncryptsAndDecryptsBack()
    {
        string secret = LinAES.enc("存档 data 123");
        Assert.NotEqual("存档 data 123", secret);
        Assert.Equal("存档 data 123", LinAES.des(secret));
        Assert.Equal("", LinAES.enc(""));
    }
}
