/*
 * Holds one named value for the client script, plus a flag saying whether the value is a string.
 * TabStrip fills a ClientPropertyCollection of these in SetJavaScriptProperties. The two-argument
 * constructors set the flag from the value's static type, so the overload the compiler picks
 * decides it.
 */
using System.Collections.Generic;

namespace Zalsavex.Web.UI.WebControls
{
    public class ClientProperty
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private object _value;

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        
        /// <summary>
        /// Set only by the constructors, so assigning a new Value later leaves this flag unchanged.
        /// </summary>
        public readonly bool IsString;
        
        public ClientProperty(string name, object value, bool isString)
        {
            Name = name;
            Value = value;
            IsString = isString;
        }

        public ClientProperty(string name, string value)
        {
            Name = name;
            Value = value;
            IsString = true;
        }

        /// <summary>
        /// Picked for any value that is not statically a string. For example, an int such as
        /// SelectedIndex is boxed here and gets IsString false.
        /// </summary>
        public ClientProperty(string name, object value)
        {
            Name = name;
            Value = value;
            IsString = false;
        }
    }

    public class ClientPropertyCollection : List<ClientProperty>
    {}
}
