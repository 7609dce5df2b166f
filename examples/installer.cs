// Does an installer host's part for NorlaLixInstaller (on Windows a Windows Installer custom action,
// which sets TARGETDIR): TARGETDIR is the build output folder; Install, then Commit, which starts
// NorlaLix.exe from there; with the argument "uninstall", Uninstall instead. See README.md.
var installer = new EMS.NorlaLixInstaller();
installer.Context = new System.Configuration.Install.InstallContext();
installer.Context.Parameters["TARGETDIR"] = System.IO.Path.GetFullPath("src/bin/Debug/net48") + "/";
var state = new System.Collections.Hashtable();
if (Args.Length > 0 && Args[0] == "uninstall") {
    installer.Uninstall(state);
} else {
    installer.Install(state);
    installer.Commit(state);
}
