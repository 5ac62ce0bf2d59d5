/*
 * Tests for the script builders. One checks the exact text a ScriptBlock renders from a function
 * and a formatted sentence. The other checks that a block with no name throws when registered
 * either way.
 */
using System;
using JavaScriptManager;
using Xunit;

namespace Zalsavex.WebControls.Tests
{
    public class JavaScriptManagerTests
    {
        [Fact]
        public void BlockEmitsItsFunctionsBeforeItsSentences()
        {
            ScriptFunction function = new ScriptFunction("sum");
            function.Parameters.Add("a");
            function.Parameters.Add("b");
            function.AddSentence("return a + b;");
            ScriptBlock block = new ScriptBlock("block");
            block.Functions.Add(function);
            block.AddFormatSentece("var total = sum({0}, {1});", 1, 2);

            string nl = Environment.NewLine;
            // Expected layout: the script tags are wrapped in newlines, the parameters are joined
            // with a comma and space, and both the function's closing brace and each sentence are
            // followed by a blank line.
            Assert.Equal(nl + ScriptBase.OPEN_TAG_SCRIPT + nl +
                "function sum(a, b)" + nl + "{" + nl + "return a + b;" + nl + "}" + nl + nl +
                "var total = sum(1, 2);" + nl + nl +
                ScriptBase.CLOSE_TAG_SCRIPT + nl, block.Script);
        }

        [Fact]
        public void BlockWithoutNameRefusesToRegister()
        {
            ScriptBlock block = new ScriptBlock(null);
            // Assert.Throws matches the exact type, so a derived exception such as
            // ArgumentNullException would fail these checks.
            Assert.Throws<Exception>(() => block.Register(null, typeof(ScriptBlock)));
            Assert.Throws<Exception>(() => block.RegisterStartUp(null, typeof(ScriptBlock)));
        }
    }
}
