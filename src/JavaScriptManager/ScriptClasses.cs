using System.Collections.Generic;
using System.Web.UI;
using System.Text;
using System.ComponentModel;

namespace JavaScriptManager
{
    /// <summary>
    /// Represents a collection of script files
    /// </summary>
    [DefaultProperty("Script")]
    public abstract class ScriptCollectionBase<T> : List<T>
    {
        /// <summary>
        /// Gets the script output from all files
        /// </summary>
        public abstract override string ToString();

        /// <summary>
        /// This returns the same text as ToString, exposed as a property.
        /// </summary>
        public virtual string Script
        {
            get { return ToString(); }
        }
    }

    /// <summary>
    /// Represents a collection of script parameters
    /// </summary>
    public class ScriptParameterCollection : ScriptCollectionBase<string>
    {
        /// <summary>
        /// Gets the script output for these parameters
        /// </summary>
        public override string ToString()
        {
            string r = string.Empty;
            // An empty collection gives an empty string, which also keeps the Substring below from
            // being given a negative length.
            if(Count == 0)
                return r;
            for(int i = 0; i < Count; i++)
                r += this[i] + ", ";
            // The trailing ", " is removed, so ["a","b"] gives "a, b".
            return r.Substring(0, r.Length - 2);
        }
    }

    /// <summary>
    /// Represents a collection of script functions
    /// </summary>
    public class ScriptFunctionCollection : ScriptCollectionBase<ScriptFunction>
    {
        /// <summary>
        /// Gets the script functions output
        /// </summary>
        public override string ToString()
        {
            // The functions are joined in list order with no separator between them.
            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < Count; i++)
                sb.Append(this[i].Script);
            return sb.ToString();
        }
    }
}
