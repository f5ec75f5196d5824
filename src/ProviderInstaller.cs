/*
 * Ties provider registration to installer actions: Commit registers CaoManagedProvController
 * through RegisterFunction, and both Rollback and Uninstall call UnregisterFunction with that same
 * type.
 */
using System.Collections;
using System.Security.AccessControl;
using ORiN2.CAO.Provider.Utility;
using System.Security.Principal;

namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling find and run this class.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ProviderInstaller : System.Configuration.Install.Installer
    {
        public override void Commit(IDictionary stateSaver)
        {
            CaoManagedProvController.RegisterFunction(typeof(CaoManagedProvController));
        }

        public override void Rollback(IDictionary savedState)
        {
            CaoManagedProvController.UnregisterFunction(typeof(CaoManagedProvController));
        }

        public override void Uninstall(IDictionary savedState)
        {
            CaoManagedProvController.UnregisterFunction(typeof(CaoManagedProvController));
        }
    }
}
