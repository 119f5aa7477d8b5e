/*
 * Tests for ConditionValidator. EvaluateCondition swaps names found in ConditionHandleDictionary
 * for lowercase true or false. GetExpressionValue runs a statement body and returns its value, or
 * null when the body does not compile.
 */
using Xunit;

namespace TZIDC.Tests
{
    public class ConditionValidatorTests
    {
        [Fact]
        public void EvaluateCondition_ReplacesKnownNamesWithTheirValues()
        {
            ConditionValidator validator = new ConditionValidator();
            validator.ConditionHandleDictionary["UserDefinedCurve"] = true;
            validator.ConditionHandleDictionary["HasSwitches"] = false;

            // The unknown name Other stays as written, and every token is followed by one space,
            // including the last.
            Assert.Equal("true && false || Other ", validator.EvaluateCondition("UserDefinedCurve && HasSwitches || Other"));
        }

        [Fact]
        public void GetExpressionValue_RunsTheExpression()
        {
            ConditionValidator validator = new ConditionValidator();

            Assert.Equal(5, validator.GetExpressionValue("return 2 + 3;"));
            // Literals are not in the dictionary, so they pass through unchanged and the result
            // can run as code.
            Assert.Equal(false, validator.GetExpressionValue("return " + validator.EvaluateCondition("true && false") + ";"));
        }

        [Fact]
        public void GetExpressionValue_IsNullForAnExpressionThatDoesNotCompile()
        {
            Assert.Null(new ConditionValidator().GetExpressionValue("return UnknownName;"));
        }
    }
}
