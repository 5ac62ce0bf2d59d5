/*
 * Base class for composite controls that pair server markup with a client-side JavaScript object.
 * During pre-render it takes script resource names from the subclass and registers them as
 * includes, together with one shared utilities script. It then collects client properties, emits a
 * block that constructs the instance ClientID plus "_" and assigns each property, lets the
 * subclass set handler attributes, and registers any startup blocks the subclass adds. The
 * abstract hooks supply all control-specific parts, and GetUrl and GetWebResourceUrl map resource
 * names to URLs.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using JavaScriptManager;
using System.Web;
using System.Web.UI;
using Page = System.Web.UI.Page;

namespace Zalsavex.Web.UI.WebControls
{
    /// <summary>
    /// Clase que enlaza los componenetes personalizados.
    /// </summary>
    public abstract class JavaScriptCompositeControl : CompositeControl{

        #region Constantes
        
            /// <summary>
            /// The shared utilities script; it is included under a fixed key and
            /// typeof(JavaScriptCompositeControl).
            /// </summary>
            protected const string SCRIPT_URL = "Zalsavex.Web.UI.WebControls.WebControlsUtilities.js";
            /// <summary>
            /// Suffix that turns a ClientID into the client instance name, e.g. "chk1" becomes
            /// "chk1_".
            /// </summary>
            protected const string CLIENT_ISTANCE_INDENTIFIER = "_";

        #endregion

        /// <summary>
        /// These three collections are filled by the subclass hooks during OnPreRender.
        /// </summary>
        private List<string> UrlScripts = new List<string>();
        private List<ScriptBlock> startUpScripts = new List<ScriptBlock>();

        private ClientPropertyCollection ClientProperties = new ClientPropertyCollection();

        #region Abstract Methods

            protected abstract string ScriptClassName {get;}
            protected abstract void RegisterScripts(List<string> scripts);
            protected abstract void SetJavaScriptReferencies();
            protected abstract void SetJavaScriptProperties(ClientPropertyCollection properties);
            protected abstract void RegisterStartUpScripts(List<ScriptBlock> blocks);

        #endregion

        internal string JavaScriptInstance
        {
            get 
            {
                return this.ClientID + CLIENT_ISTANCE_INDENTIFIER;
            }
        }

        #region Propiedades

        protected ClientScriptManager ClientScript
        {
            get { return this.Page.ClientScript; }
        }

        protected virtual string ResourceFolderName
        {
            get { return "Resources"; }
        }

        #endregion

        /// <summary>
        /// Registra los script necesarios
        /// </summary>
        /// <param name="scripts">Links de los scripts a usar</param>
        private void RegisterScripts(string[] scripts)
        {
            // The fixed key and type make every derived control on the page share one include,
            // because ClientScriptManager skips a key and type pair that is already registered.
            ClientScript.RegisterClientScriptInclude(
                typeof(JavaScriptCompositeControl),
                "Zalsavex.Web.UI.WebControls.JavaScriptCompositeControl_ClientScripts",
                GetWebResourceUrl(SCRIPT_URL,typeof(JavaScriptCompositeControl))
            );

            // Keys are the type name plus the list position, e.g.
            // "...CheckBoxThreeState_ClientScripts0". Instances of the same type therefore share
            // each include.
            for (int i = 0; i < scripts.Length; i++)
                ClientScript.RegisterClientScriptInclude(
                    this.GetType(),
                    this.GetType().FullName + "_ClientScripts" + i,
                    GetWebResourceUrl(scripts[i])
                );
        }

        private void RegisterStartUpScripts()
        {
            for (int i = 0; i < startUpScripts.Count; i++)
                startUpScripts[i].RegisterStartUp(ClientScript, this.GetType());
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The first call resolves to the abstract List overload, so the subclass fills
            // UrlScripts; the second, given an array, resolves to the private overload that
            // registers them. Swapping the two lines would register an empty list.
            RegisterScripts(UrlScripts);
            RegisterScripts(UrlScripts.ToArray());

            // Properties must be collected before SetClientProperties writes them into the
            // instance block.
            SetJavaScriptProperties(ClientProperties);
            SetClientProperties();
            SetJavaScriptReferencies();
            RegisterStartUpScripts(startUpScripts);

            // Registers the blocks the subclass added in the line above.
            RegisterStartUpScripts();
        }

        /// <summary>
        /// Obtiene el URL de los recursos dependiendo del directorio en donde estan guardados. Por defecto el directorio es: Resources
        /// </summary>
        /// <param name="filename">Nombre del archivo</param>
        /// <returns></returns>
        protected string GetUrl(string filename)
        {
            // Builds the manifest name from the type and folder, e.g. CheckBoxThreeState with
            // "Checked.png" gives
            // "Zalsavex.Web.UI.WebControls.CheckBoxThreeState.Resources.Checked.png".
            return ClientScript.GetWebResourceUrl(this.GetType(), this.GetType().FullName + "." + this.ResourceFolderName + "." + filename);
        }

        protected string GetWebResourceUrl(string resourceName)
        {
            // The resource is looked up in the assembly of the runtime type, so a subclass in
            // another assembly resolves its own resources.
            return ClientScript.GetWebResourceUrl(this.GetType(), resourceName);
        }

        private void SetClientProperties()
        {
            if (ClientProperties.Count > 0)
            {
                // UniqueID in the key gives each instance its own block, unlike the shared include
                // keys.
                ScriptBlock block = new ScriptBlock(GetType().FullName + "_instace_" + UniqueID);
                // E.g. var chk1_ = new CheckBoxThreeStateCS("chk1"); then one assignment per
                // property, such as chk1_.State = 1;. String values are escaped for a JavaScript
                // string and wrapped in double quotes.
                block.AddFormatSentece("var {0}{2} = new {1}(\"{0}\");", this.ClientID, ScriptClassName,CLIENT_ISTANCE_INDENTIFIER);

                for (int i = 0; i < ClientProperties.Count; i++)
                {
                    block.AddFormatSentece("{0}{3}.{1} = {2};",
                        ClientID, ClientProperties[i].Name,
                        ClientProperties[i].IsString ? HttpUtility.JavaScriptStringEncode(Convert.ToString(ClientProperties[i].Value), true) : ClientProperties[i].Value,
                        CLIENT_ISTANCE_INDENTIFIER);
                }

                // Only registered when at least one property exists, so a control with no
                // properties gets no client instance.
                block.Register(ClientScript, GetType());
            }
        }

        protected string GetWebResourceUrl(string resourceName, Type type)
        {
            // Used for the shared utilities script, whose resource lives with
            // JavaScriptCompositeControl instead of the derived type.
            return ClientScript.GetWebResourceUrl(type, resourceName);
        }

        protected internal void CustomRender(HtmlTextWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine();
            writer.WriteLine("<!--      Zalsavex.WebControls powered by www.vendor.example      -->");

            // Calls base.Render directly, so a Render override in a subclass is not used inside
            // these comment markers.
            base.Render(writer);

            writer.WriteLine();
            writer.WriteLine("<!--      end Zalsavex.WebControls zone     -->");
            writer.WriteLine();
            writer.WriteLine();
        }

    }
}
