using EMS;
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace NorlaLix.Tests
{
    /// <summary>
    /// Puts the Firestore stand-in's store in a temp folder and starts the sign-in stand-in on a
    /// free port, with the program's settings pointed at it. The tests share one collection, so
    /// they run one after another: they share LoginInfo and AlertRepository.Instance.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        private readonly string store = Path.Combine(Path.GetTempPath(), "norlalix-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Process auth;

        public StandIns()
        {
            Environment.SetEnvironmentVariable("FIRESTORE_STUB_DIR", store);
            FontManager.InitializeFonts();
            string server = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/auth/auth_server.py");
            auth = Process.Start(new ProcessStartInfo("python3", "\"" + server + "\" 0") { UseShellExecute = false, RedirectStandardOutput = true });
            string address = "http://127.0.0.1:" + auth.StandardOutput.ReadLine().Trim() + "/app/api/";
            EMS.Properties.Settings.Default["AuthUrl"] = address + "auth";
            EMS.Properties.Settings.Default["AuthUrlAd"] = address + "Auth";
        }

        public void Dispose()
        {
            auth.Kill();
            Directory.Delete(store, true);
        }
    }

    [CollectionDefinition("NorlaLix")]
    public class NorlaLixCollection : ICollectionFixture<StandIns>
    {
    }
}
