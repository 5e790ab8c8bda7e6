using Xunit;

public class ScoreSigningTests
{
    [Fact]
    public void Md5SumIsTheLowerCaseHexDigestThatSignsAPostedScore()
    {
        // Digest from md5sum of the same bytes.
        Assert.Equal("183798c312b8f3032b5fdb2d546b5cad", MD5Test.Md5Sum("dev1Anne120YOUR_SECRET_KEY"));
    }
}
