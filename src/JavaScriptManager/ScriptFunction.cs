using System.Text;

namespace JavaScriptManager
{
    /// <summary>
    /// One JavaScript function declaration: its name, its parameters and the sentences added to it
    /// as its body.
    /// </summary>
    public class ScriptFunction : ScriptBase
    {
        private ScriptParameterCollection parameters = new ScriptParameterCollection();

        public ScriptFunction(string name) : base(name) { }

        public ScriptParameterCollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// E.g. name "sum" with parameters a and b gives "function sum(a, b)" and the body in braces.
        /// </summary>
        public override string Script
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("function {0}({1})", Name, Parameters.Script);
                sb.AppendLine();
                sb.AppendLine("{");
                sb.Append(Sentence.ToString());
                sb.AppendLine("}");
                return sb.ToString();
            }
        }
    }
}
