using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace Zalsavex.Web.UI.WebControls
{
    /// <summary>
    /// Editor de colección para el componente TabStrip
    /// </summary>
    public class TabEditor : WindowsFormsComponentEditor
    {
        private TabStrip _tabStrip;

        /// <summary>
        /// Edita el componente, muestra el diálogo para los nodos del TabStrip
        /// </summary>
        /// <param name="context">Contexto del componente</param>
        /// <param name="component">Componente</param>
        /// <param name="owner">Ventana que invoca el diálogo</param>
        public override bool EditComponent(ITypeDescriptorContext context, object component, IWin32Window owner)
        {
            // The cast throws if the editor is attached to anything other than a TabStrip.
            _tabStrip = (TabStrip)component;
            IServiceProvider provider = _tabStrip.Site;
            IComponentChangeService changeService = null;
            DesignerTransaction transaction = null;
            bool isOK = false;

            try
            {
                // Without a site there is no host, so the dialog runs with no transaction or
                // change notifications.
                if (provider != null)
                {
                    // Build a transaction to span all changes.
                    IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
                    // A single transaction groups every change made in the dialog so it can be
                    // undone as one step.
                    transaction = host.CreateTransaction("BuildTabStrip");

                    changeService = (IComponentChangeService)provider.GetService(typeof(IComponentChangeService));

                    if (changeService != null)
                    {
                        // Raise an event indicating that this component will change.
                        try
                        {
                            // Source control may refuse the checkout; a cancel means no edit at
                            // all, and any other checkout failure is rethrown.
                            changeService.OnComponentChanging(component, null);
                        }
                        catch (CheckoutException coEx)
                        {
                            if (coEx == CheckoutException.Canceled)
                                return false;
                            throw coEx;

                        }
                    }
                }
                // The inner finally sends the changed notification before the outer finally
                // commits or cancels, so the host sees the change inside the transaction.
                try
                {

                    TabFormEditor editor = new TabFormEditor(_tabStrip);
                    if (editor.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                    {
                        isOK = true;
                    }
                }
                finally
                {
                    // Raise an event indicating that this component has Changed.
                    if (isOK && changeService != null)
                    {
                        changeService.OnComponentChanged(_tabStrip, null, null, null);
                    }
                }
            }
            finally
            {
                if (transaction != null)
                {
                    // Commit only after the dialog returned OK; closing any other way rolls back
                    // everything done in the dialog.
                    if (isOK)
                        transaction.Commit();
                    else
                        transaction.Cancel();
                }
            }
            return isOK;
        }
    }

    /// <summary>
    /// Enumerador de los idiomas del componente Calendar
    /// </summary>
    public enum CalendarLang
    {
        /// <summary>
        /// Member order fixes the underlying values, Spanish being zero, so reordering changes
        /// stored or compared values.
        /// </summary>
        Spanish,
        English
    }
}
