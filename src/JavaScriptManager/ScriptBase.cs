/*
 * Builds JavaScript source text line by line in a StringBuilder for subclasses, which expose the
 * finished text through the abstract Script property. NewLine and the AddSentence and
 * AddFormatSentece methods all append to the same buffer. Each of these methods ends with a line
 * break.
 */
using System.Text;
using System.Runtime.CompilerServices;
using System.Web.UI;

namespace JavaScriptManager
{
    #region Script Base

    public abstract class ScriptBase
    {
        #region Constantes

        /// <summary>
        /// Opening and closing markup for wrapping generated script text in an HTML script element.
        /// </summary>
        public const string OPEN_TAG_SCRIPT = "<script language='javascript' type='text/javascript'>";
        public const string CLOSE_TAG_SCRIPT = "</script>";

        #endregion

        #region Constructores

        public ScriptBase(string name)
        {
            this.name = name;
        }

        public ScriptBase()
        {
        }

        #endregion

        #region Members

        #region Properties

        private string name;

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public abstract string Script { get; }

        /// <summary>
        /// The Add methods append to this field directly and NewLine goes through Sentence, whose
        /// getter returns this field, so they share one buffer; assigning Sentence redirects all
        /// later appends.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        protected StringBuilder Sentence
        {
            get { return sb; }
            set { sb = value; }
        }

        #endregion

        #region Methods

        public virtual void NewLine()
        {
            Sentence.AppendLine();
        }

        public virtual void AddSentence(string sentence)
        {
            sb.AppendLine(sentence);
        }

        /// <summary>
        /// Each overload formats with StringBuilder.AppendFormat and then ends the line, e.g.
        /// ("x[{0}] = 1;", 2) appends "x[2] = 1;" and a newline; a placeholder index beyond the
        /// given arguments throws FormatException.
        /// </summary>
        public virtual void AddFormatSentece(string expression, object arg0)
        {
            sb.AppendFormat(expression, arg0);
            sb.AppendLine();
        }

        public virtual void AddFormatSentece(string expression, params object[] args)
        {
            sb.AppendFormat(expression, args);
            sb.AppendLine();
        }

        public virtual void AddFormatSentece(string expression, object arg0, object arg1)
        {
            sb.AppendFormat(expression, arg0, arg1);
            sb.AppendLine();
        }

        public virtual void AddFormatSentece(string expression, object arg0, object arg1, object arg2)
        {
            sb.AppendFormat(expression, arg0, arg1, arg2);
            sb.AppendLine();
        }

        #endregion

        #endregion
    }

    #endregion
}
