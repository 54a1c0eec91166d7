/*
 * Checks how SOAP lays out parameters inside the method element of a SOAP envelope. Each test
 * builds an object from a method name and a namespace, adds values or attributes by dotted path,
 * then compares the serialized packet text.
 */
using WeltaTia.Common.SOAP;
using Xunit;

namespace WeltaTia.Tests
{
	public class SOAPTests
	{
		/// <summary>
		/// Calls BuildPacket before reading SOAPPacket, the order every test relies on.
		/// </summary>
		private static string BuildPacket(SOAP soSOAP)
		{
			soSOAP.BuildPacket();
			return soSOAP.SOAPPacket;
		}

		[Fact]
		public void DottedNameNestsOneElementPerSegmentInsideTheMethod()
		{
			SOAP soSOAP = new SOAP("Method", "https://example.invalid/");

			soSOAP.AddParam("A.B.C", "x");

			Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body><Method xmlns=\"https://example.invalid/\"><A><B><C>x</C></B></A></Method></soap:Body></soap:Envelope>", BuildPacket(soSOAP));
		}

		[Fact]
		public void AttributeIsAddedToTheExistingElementKeepingItsText()
		{
			SOAP soSOAP = new SOAP("Method", "https://example.invalid/");

			soSOAP.AddParam("A.B", "v");
			// Attributes land on the B element that AddParam already created, in the order they
			// were added.
			soSOAP.AddParamAttribute("A.B", "N", "1");
			soSOAP.AddParamAttribute("A.B", "M", "2");

			Assert.Contains("<A><B N=\"1\" M=\"2\">v</B></A>", BuildPacket(soSOAP));
		}

		[Fact]
		public void TopLevelNameIsUpdatedInPlaceNotRepeated()
		{
			SOAP soSOAP = new SOAP("Method", "https://example.invalid/");

			soSOAP.AddParam("A", "1");
			// The second value replaces "1" rather than adding a second A element.
			soSOAP.AddParam("A", "2");
			soSOAP.AddParamAttribute("A", "N", "3");

			Assert.Contains("<Method xmlns=\"https://example.invalid/\"><A N=\"3\">2</A></Method>", BuildPacket(soSOAP));
		}

		[Fact]
		public void IndexPicksTheNthSiblingOfThatName()
		{
			SOAP soSOAP = new SOAP("Method", "https://example.invalid/");

			// The [n] index picks the nth B under A, so B[1].D joins the second B.
			soSOAP.AddParam("A.B[0].C", "1");
			soSOAP.AddParam("A.B[1].C", "2");
			soSOAP.AddParam("A.B[1].D", "3");

			Assert.Contains("<A><B><C>1</C></B><B><C>2</C><D>3</D></B></A>", BuildPacket(soSOAP));
		}

		[Fact]
		public void TextAndAttributeValuesAreEscaped()
		{
			SOAP soSOAP = new SOAP("Method", "https://example.invalid/");

			soSOAP.AddParam("A.B", "<&\"'>");
			soSOAP.AddParamAttribute("A.B", "N", "a&b<\"'>");

			// Text and attribute values both have all five XML special characters escaped.
			Assert.Contains("<B N=\"a&amp;b&lt;&quot;&apos;&gt;\">&lt;&amp;&quot;&apos;&gt;</B>", BuildPacket(soSOAP));
		}

		[Fact]
		public void EmptyElementClosesItself()
		{
			SOAP soSOAP = new SOAP("Method", "https://example.invalid/");

			// An attribute alone creates the path, and an element with no text self-closes as "
			// />".
			soSOAP.AddParamAttribute("A.B", "N", "1");

			Assert.Contains("<A><B N=\"1\" /></A>", BuildPacket(soSOAP));
		}
	}
}
