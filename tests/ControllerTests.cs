/*
 * Checks what the controller does on its own: option parsing in Connect, the list of command
 * variables, how AddVariable picks a variable class and refuses bad options, the guard against
 * storing an empty value, the parameter-shape checks in Execute, and the installer's registration
 * file. Each test builds a fresh controller, so no test sees another's variables or connection.
 * Each case expects one exact exception type, so a change to the kind of error thrown fails the
 * test as well as a missing one.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using CaoProv.PELVITIA.IoTPlatform.Variables;
using Xunit;

namespace CaoProv.PELVITIA.IoTPlatform.Tests
{
    /// <summary>
    /// The controller as the engine drives it, where no request reaches the platform.
    /// </summary>
    public class ControllerTests
    {
        /// <summary>
        /// Holds only the three options Connect needs; the Timeout cases append to it with a
        /// leading comma.
        /// </summary>
        private const string Options = "BaseURL=http://127.0.0.1:9,TenantID=t01,AccessCode=CODE";

        /// <summary>
        /// Each call builds a new controller, so tests share no variables or connection state.
        /// </summary>
        private static CaoManagedProvController Connect()
        {
            var controller = new CaoManagedProvController();
            controller.Connect("IoT", Options);
            return controller;
        }

        #region Connect

        /// <summary>
        /// Each row drops BaseURL, TenantID or AccessCode, leaves one empty or without '=', or
        /// gives Timeout an empty, zero, negative or non-integer value; every row is expected to
        /// fail with ArgumentException.
        /// </summary>
        [Theory]
        [InlineData("TenantID=t01,AccessCode=CODE")]
        [InlineData("BaseURL=,TenantID=t01,AccessCode=CODE")]
        [InlineData("BaseURL=http://127.0.0.1:9,AccessCode=CODE")]
        [InlineData("BaseURL=http://127.0.0.1:9,TenantID=,AccessCode=CODE")]
        [InlineData("BaseURL=http://127.0.0.1:9,TenantID=t01")]
        [InlineData("BaseURL=http://127.0.0.1:9,TenantID=t01,AccessCode")]
        [InlineData(Options + ",Timeout=")]
        [InlineData(Options + ",Timeout=0")]
        [InlineData(Options + ",Timeout=-5")]
        [InlineData(Options + ",Timeout=1.5")]
        public void ConnectRefusesAMissingOptionOrABadTimeout(string options)
        {
            Assert.Throws<ArgumentException>(() => new CaoManagedProvController().Connect("IoT", options));
        }

        [Fact]
        public void VariableNamesAreTheSixCommandVariables()
        {
            // The argument is passed empty, and the result comes back as an object that is cast to
            // string[].
            var names = (string[])Connect().get_VariableNames("");

            // An ordinal sort makes the check independent of the order the names come back in.
            Assert.Equal(
                new[] { "@DataCount", "@ReferenceLatestData", "@RegistBIN", "@RegistCSV", "@RegistJSON", "@RegistTXT" },
                names.OrderBy(name => name, StringComparer.Ordinal));
        }

        #endregion

        #region AddVariable

        [Fact]
        public void AddVariableTakesTheAtNameOrTheTypeOption()
        {
            var controller = Connect();

            // A name that starts with '@' selects the class by itself; a plain name needs a Type
            // option naming the class, '@' included, as in the second call.
            Assert.IsType<RegistJsonVariable>(controller.AddVariable("@RegistJSON", "ResourcePath=room/temp"));
            Assert.IsType<RetrieveDataCountVariable>(controller.AddVariable("count", "Type=@DataCount, ResourcePath=room/temp"));
        }

        [Fact]
        public void AddVariableRefusesBadNamesAndOptions()
        {
            var controller = Connect();

            // The expected failures, in order: a plain name with no Type, a Type without '@', a
            // command with no variable class, a reading variable with no ResourcePath, a Retain
            // that is not a boolean, NumConv=1 where true is accepted, Skip=0 where 1 is accepted,
            // and @RegistBIN without MimeType.
            Assert.Throws<ArgumentException>(() => controller.AddVariable("temp", "ResourcePath=room/temp"));
            Assert.Throws<ArgumentException>(() => controller.AddVariable("temp", "Type=RegistJSON,ResourcePath=room/temp"));
            Assert.Throws<NotImplementedException>(() => controller.AddVariable("@ReferencePastData", "ResourcePath=room/temp"));
            Assert.Throws<ArgumentException>(() => controller.AddVariable("@ReferenceLatestData", "Extension=csv"));
            Assert.Throws<ArgumentException>(() => controller.AddVariable("@RegistTXT", "ResourcePath=room/temp,Retain=yes"));
            Assert.Throws<ArgumentException>(() => controller.AddVariable("@RegistCSV", "ResourcePath=room/temp,NumConv=1"));
            Assert.Throws<ArgumentException>(() => controller.AddVariable("@RegistCSV", "ResourcePath=room/temp,Skip=0"));
            Assert.Throws<ArgumentException>(() => controller.AddVariable("@RegistBIN", "ResourcePath=room/temp"));
        }

        [Fact]
        public void StoringVariablesRefuseAnEmptyValue()
        {
            var controller = Connect();

            // Both variables are created with valid options, so the exception comes only from
            // assigning an empty string or a zero-length byte array to Value.
            Assert.Throws<InvalidOperationException>(() => controller.AddVariable("@RegistJSON", "ResourcePath=room/temp").Value = "");
            Assert.Throws<InvalidOperationException>(() => controller.AddVariable("@RegistBIN", "ResourcePath=room/temp,MimeType=image/png").Value = new byte[0]);
        }

        #endregion

        #region Execute

        [Fact]
        public void ExecuteRefusesParametersOfTheWrongShape()
        {
            var controller = Connect();

            // Null parameters give ArgumentNullException. A bare string where RegistJSON needs
            // several values, a lone path for RegistMetadata, an array where DeleteEventData takes
            // a single id, and an empty date in UpdateJSON give ArgumentException. An unknown
            // command gives NotImplementedException.
            Assert.Throws<ArgumentNullException>(() => controller.Execute("RegistJSON", null));
            Assert.Throws<ArgumentException>(() => controller.Execute("RegistJSON", "room/temp"));
            Assert.Throws<ArgumentException>(() => controller.Execute("RegistMetadata", new object[] { "room/temp" }));
            Assert.Throws<ArgumentException>(() => controller.Execute("DeleteEventData", new[] { "1" }));
            Assert.Throws<ArgumentException>(() => controller.Execute("UpdateJSON", new object[] { "room/temp", "", "{}" }));
            Assert.Throws<NotImplementedException>(() => controller.Execute("Unknown", new object[0]));
        }

        #endregion

        #region ProviderInstaller

        [Fact]
        public void InstallerRegistersAndRemovesTheProgId()
        {
            // GetTempFileName creates an empty file, and CAO_PROVIDERS points the installer at it,
            // so the installer writes its entries there.
            string file = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("CAO_PROVIDERS", file);
            try
            {
                var installer = new ProviderInstaller();

                installer.Commit(new Hashtable());
                // After Commit, the file begins with the ProgId, a tab and the controller's
                // assembly-qualified type name.
                Assert.StartsWith("CaoProv.PELVITIA.IoTPlatform\t" + typeof(CaoManagedProvController).AssemblyQualifiedName, File.ReadAllText(file));
                installer.Uninstall(new Hashtable());
                // Uninstall leaves no lines at all, and Rollback after a second Commit must undo
                // the entry the same way.
                Assert.Empty(File.ReadAllLines(file));

                installer.Commit(new Hashtable());
                installer.Rollback(new Hashtable());
                Assert.Empty(File.ReadAllLines(file));
            }
            finally
            {
                // Environment variables are process-wide, so this one is cleared and the file
                // deleted even when an assertion fails.
                Environment.SetEnvironmentVariable("CAO_PROVIDERS", null);
                File.Delete(file);
            }
        }

        #endregion
    }
}
