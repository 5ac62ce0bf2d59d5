/*
 * Builds a client script element from a function collection followed by this block's sentence
 * text. It hands that text to ASP.NET's ClientScriptManager either as a script block or as a
 * startup script. Both kinds of registration are keyed by the given type plus the block's Name, so
 * Name must be set before either call.
 */
using System;
using System.Text;
using System.Web.UI;
using System.ComponentModel;
namespace JavaScriptManager
{
    [DefaultProperty("Script")]
    public class ScriptBlock: ScriptBase
    {
        private ScriptFunctionCollection functions = new ScriptFunctionCollection();

        public ScriptBlock(string BlockName) : base(BlockName) { }

        public ScriptFunctionCollection Functions
        {
            get { return functions; }
            set { functions = value; }
        }

        /// <summary>
        /// The output always has the same order: a leading blank line, the opening tag, the
        /// functions' script, the sentence, then the closing tag. The sentence text therefore comes
        /// after every function definition.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine(OPEN_TAG_SCRIPT);
            sb.AppendLine(Functions.Script);
            sb.AppendLine(Sentence.ToString());
            sb.AppendLine(CLOSE_TAG_SCRIPT);
            return sb.ToString();
        }

        public override string Script
        {
            get
            {
                return ToString();
            }
        }

        public void Register(ClientScriptManager ClientScript, Type type)
        {
            if (string.IsNullOrEmpty(Name))
                throw new Exception("No se ha establecido una clave para el bloque.");
            ClientScript.RegisterClientScriptBlock(type, Name, ToString());
        }

        public void RegisterStartUp(ClientScriptManager ClientScript, Type type)
        {
            if (string.IsNullOrEmpty(Name))
                throw new Exception("No se ha establecido una clave para el bloque.");
            ClientScript.RegisterStartupScript(type, Name, ToString());
        }
    }
}
