/*
 * Runs the InstallAddin entry point with argument strings and checks the .addin XML it writes
 * under the common application data folder for a version. Install deletes any old file first, so a
 * file that exists afterwards came from this run. Read returns four fields and then removes the
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace InstallAddin.Tests
{
    public class ProgramTests
    {
        static string Install(string name, string version, params string[] args)
        {
            var file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Autodesk\\Revit\\Addins\\" + version + "\\Arch" + name + ".addin";
            File.Delete(file);
            // Main takes a string array, so the args array is wrapped as the single invoke
            // parameter.
            Assembly.Load("InstallAddin").EntryPoint.Invoke(null, new object[] { args });
            return file;
        }

        static string[] Read(string file)
        {
            try
            {
                var addIn = XDocument.Load(file).Root.Element("AddIn");
                // An absent element casts to null instead of throwing.
                return new[] { "Name", "Assembly", "ClientId", "FullClassName" }.Select(e => (string)addIn.Element(e)).ToArray();
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void FullArgumentWritesGivenFields()
        {
            // The fields are separated by asterisks, and the expected assembly is the folder plus
            // "FullAddin.dll".
            var file = Install("Full", "2024", "C:\\Addins\\*Full*FullAddin*11111111-2222-3333-4444-555555555555*Full.App*2024");
            Assert.Equal(new[] { "Full", "C:\\Addins\\FullAddin.dll", "11111111-2222-3333-4444-555555555555", "Full.App" }, Read(file));
        }

        [Fact]
        public void FolderOnlyTakesDefaults()
        {
            var file = Install("ReviToDWG", "2018", "C:\\Addins\\");
            // With only a folder, the expected defaults come from the "ReviToDWG" name and version
            // 2018.
            Assert.Equal(new[] { "ReviToDWG", "C:\\Addins\\ArchReviToDWG_2018.dll", "FC234543-4AA8-4E9A-926D-884A0985BE79", "RevitToDWG.ReviToDWG_App" }, Read(file));
        }

        [Fact]
        public void TwoArgumentsWriteNothing()
        {
            // A second argument is expected to produce no file at all.
            Assert.False(File.Exists(Install("Two", "2019", "C:\\Addins\\*Two*TwoAddin*id*Two.App*2019", "x")));
        }
    }
}
