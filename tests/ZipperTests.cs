/*
 * Checks that a highly repetitive string zips to under a quarter of its length and unzips back
 * unchanged.
 */
using Xunit;

public class ZipperTests
{
	[Fact]
	public void ALongStringSurvivesTheRoundTrip()
	{
		string text = string.Concat(System.Linq.Enumerable.Repeat("Fleet sighted at grid 42; ", 400));
		string zipped = Zipper.ZipString(text);
		Assert.True(zipped.Length < text.Length / 4);
		Assert.Equal(text, Zipper.UnzipString(zipped));
	}
}
