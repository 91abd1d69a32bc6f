/*
 * Writes an XML add-in manifest from one command-line argument whose fields are separated by
 * asterisks: folder, app name, assembly name, client id, class name and version. Every field after
 * the first falls back to a built-in default when absent, and the file goes into that version's
 * Addins folder under common application data.
 */
using System;
using System.Reflection;
using System.IO;


namespace InstallAddin
{
    class Program
    {
        static void Main(string[] args)
        {


            // Any other argument count does nothing and writes no file.
            if (args.Length == 1)
            {

                var arg = args[0];
                String Folder;
                String App_name;
                String sub_folder;
                String Arch_ID;
                String Full_class_name;
                String Revit_version;

                // Fields are positional: "C:\Tools\*Export" gives Folder "C:\Tools\" and App_name
                // "Export", with defaults for the rest, so a later field needs all earlier ones.
                var split = arg.Split('*');
                if (split.Length > 1)
                {
                    Folder = split[0];
                    App_name = split[1];
                }
                else
                {
                    Folder = split[0];
                    App_name = "ReviToDWG";
                }



                var path = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                if (split.Length > 2) sub_folder = split[2]; else sub_folder = "ArchReviToDWG_2018";
                if (split.Length > 3) Arch_ID = split[3]; else Arch_ID = "FC234543-4AA8-4E9A-926D-884A0985BE79";
                if (split.Length > 4) Full_class_name = split[4]; else Full_class_name = "RevitToDWG.ReviToDWG_App";
                if (split.Length > 5) Revit_version = split[5]; else Revit_version = "2018";

                // The file name is "Arch" plus the app name, and an existing file of that name is
                // overwritten.
                var addin_file = path + "\\Autodesk\\Revit\\Addins\\" + Revit_version + "\\Arch" + App_name + ".addin";
                var writer = new System.IO.StreamWriter(addin_file);
                writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                writer.WriteLine("<RevitAddIns>");
                writer.WriteLine("  <AddIn Type=\"Application\">");
                writer.WriteLine("    <Name>" + App_name + "</Name>");
                // Folder and sub_folder are joined with no separator, so Folder must end in a
                // backslash.
                writer.WriteLine("    <Assembly>" + Folder + sub_folder + ".dll</Assembly>");
                writer.WriteLine("    <ClientId>" + Arch_ID + "</ClientId>");
                writer.WriteLine("    <FullClassName>" + Full_class_name + "</FullClassName>");
                writer.WriteLine("    <VendorId>ARCH</VendorId>");
                writer.WriteLine("    <VendorDescription>CAD Anwendungen Nordwerk, www.nordwerk.example</VendorDescription>");
                writer.WriteLine("  </AddIn>");
                writer.WriteLine("</RevitAddIns>");
                writer.Close();
            }

        }
    }
}
