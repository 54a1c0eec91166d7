/*
 * Tests that parse XML text and query the resulting tags with dotted paths. They check that a
 * bracketed index picks among children of one name, that the last segment reads a child element
 * before an attribute, and that missing paths give null or false. They also check that unclosed
 * markup is rejected.
 */
using WeltaTia.Common;
using Xunit;

namespace WeltaTia.Tests
{
	public class XmlTagTests
	{
		private static XmlTag Parse(string szXml, string szPath)
		{
			XmlParser xpParser = new XmlParser();

			Assert.True(xpParser.ParseBuffer(szXml));
			return xpParser.GetTag(szPath);
		}

		[Fact]
		public void IndexPicksTheNthChildOfThatName()
		{
			XmlTag xtTag = Parse("<p:r xmlns:p=\"urn:p\"><i><v>a</v></i><j /><i><v>b</v></i></p:r>", "p:r");
			string szValue;

			// The index is zero-based and counts only children named i, so i[1] skips j and
			// reaches the second i.
			Assert.True(xtTag.GetStringValue("i[1].v", out szValue));
			Assert.Equal("b", szValue);
			Assert.True(xtTag.GetStringValue("i.v", out szValue));
			Assert.Equal("a", szValue);
		}

		[Fact]
		public void LastSegmentReadsAChildElementBeforeAnAttribute()
		{
			XmlTag xtTag = Parse("<r><s x=\"attribute\" y=\"7\"><x>element</x></s></r>", "r");
			string szValue;
			int nValue;

			Assert.True(xtTag.GetStringValue("s.x", out szValue));
			Assert.Equal("element", szValue);
			Assert.True(xtTag.GetIntegerValue("s.y", out nValue));
			Assert.Equal(7, nValue);
			Assert.False(xtTag.GetIntegerValue("s.x", out nValue));
		}

		[Fact]
		public void MissingPathGivesNullAndFalse()
		{
			XmlTag xtTag = Parse("<r><s><t>1</t></s></r>", "r");
			string szValue;

			Assert.Null(xtTag.GetTag("s.u"));
			// Asks for a second s under r, which does not exist.
			Assert.Null(xtTag.GetTag("s[1]"));
			Assert.False(xtTag.GetStringValue("s.t[1]", out szValue));
			Assert.False(xtTag.GetStringValue("u.t", out szValue));
			// A failed lookup leaves the out value null.
			Assert.Null(szValue);
		}

		[Fact]
		public void TextThatIsNotXmlIsRefused()
		{
			XmlParser xpParser = new XmlParser();

			Assert.False(xpParser.ParseBuffer("<html><body>Service unavailable"));
			// After a refused buffer, the parser yields no tag.
			Assert.Null(xpParser.GetTag("html"));
		}
	}
}
