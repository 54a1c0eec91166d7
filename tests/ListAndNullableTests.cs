/*
 * Checks name lookup in the three named-value lists and the unset state of the nullable wrappers.
 * The first test adds names that differ only in case, plus empty or null names, and then looks up
 * by name and checks the counts. The second test checks that an unset wrapper throws on Value and
 * that assigning zero still marks it as set.
 */
using WeltaTia.Common;
using WeltaTia.PaymentSystem;
using Xunit;

namespace WeltaTia.Tests
{
	public class ListAndNullableTests
	{
		[Fact]
		public void NamedValueListsFindTheFirstMatchIgnoringCase()
		{
			CustomVariables cvCustomVariables = new CustomVariables();
			MethodSpecificFields msfMethodSpecificFields = new MethodSpecificFields();
			GenericVariableList lgvGenericVariableList = new GenericVariableList();

			cvCustomVariables.Add("Colour", "red");
			cvCustomVariables.Add("COLOUR", "blue");
			cvCustomVariables.Add("", "dropped");
			msfMethodSpecificFields.Add("Colour", "red");
			msfMethodSpecificFields.Add(null, "dropped");
			lgvGenericVariableList.Add("Colour", "red");
			lgvGenericVariableList.Add("", "dropped");

			// "cOLOUR" matches both "Colour" and "COLOUR". The expected "red" shows that the entry
			// added first wins.
			Assert.Equal("red", cvCustomVariables["cOLOUR"].Value);
			Assert.Equal("red", msfMethodSpecificFields["cOLOUR"].Value);
			Assert.Equal("red", lgvGenericVariableList["cOLOUR"].Value);
			// The count of 2 shows that the "COLOUR" entry was kept beside "Colour", while the
			// entry with an empty name was not added.
			Assert.Equal(2, cvCustomVariables.Count);
			Assert.Equal(1, msfMethodSpecificFields.Count);
			Assert.Equal(1, lgvGenericVariableList.Count);
			Assert.Null(cvCustomVariables["Size"]);
			Assert.Null(msfMethodSpecificFields[""]);
			Assert.Null(lgvGenericVariableList[(string) null]);
		}

		[Fact]
		public void UnsetNullableThrowsOnValue()
		{
			NullableInt32 nValue = new NullableInt32();
			NullableBool boValue = new NullableBool();

			Assert.False(nValue.HasValue);
			// Only after 0 is assigned does HasValue become true. Whether a value is set is
			// tracked apart from the value itself.
			Assert.Equal("Object has no value", Assert.Throws<System.Exception>(delegate { return nValue.Value; }).Message);
			Assert.Throws<System.Exception>(delegate { return boValue.Value; });
			nValue.Value = 0;
			Assert.True(nValue.HasValue);
			Assert.Equal(0, nValue.Value);
		}
	}
}
