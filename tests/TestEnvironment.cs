using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nikkud.Tests
{
    /// <summary>
    /// Lays out a fresh working folder as the start command does (the shipped database beside the
    /// program, C:/Windows/System32/ for the licence file) and begins, as every run does, with the
    /// program's own trial install.
    /// </summary>
    static class TestEnvironment
    {
        public static string Start()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nikkud-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "C:", "Windows", "System32"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NikkudDataBase.dgl"), Path.Combine(folder, "NikkudDataBase.dgl"));
            Directory.SetCurrentDirectory(folder);
            Assert.True(new Install().InstallProgram());
            MillaSorter.InitializePrevMilla();
            LanguageConverter.Lang = Language.Hebrew;
            return folder;
        }
    }
}
