/*
 * Takes six command-line arguments, fills an XML add-in manifest template with them, and writes
 * the result to a file in the given directory, creating the directory if needed. Any failure
 * prints the exception message, sets exit code 1 and waits for a line of input.
 */
using System;
using System.IO;

namespace RegisterInventorAddIn {
    class Program {
        static void Main(string[] args) {
            try {
                // Argument order is guid, display name, description, assembly, version, output
                // directory; any other count goes to the error path.
                if (args.Length != 6) {
                    throw new ArgumentException();
                }

                string guid = args[0];
                string name = args[1];
                string description = args[2];
                string assembly = args[3];
                string version = args[4];
                string path = args[5];
                
                // Placeholder {5} supplies the double quotes around the Type attribute, so the
                // verbatim string needs no doubled quotes.
                var rawAddInFileContent = @"<Addin Type={5}Standard{5}>
                                    <ClassId>{0}</ClassId>
                                    <ClientId>{0}</ClientId>
                                    <DisplayName>{1}</DisplayName>
                                    <Description>{2}</Description> 
                                    <Assembly>{3}</Assembly>
                                    <LoadOnStartUp>1</LoadOnStartUp>
                                    <UserUnloadable>1</UserUnloadable>
                                    <Hidden>0</Hidden> 
                                    <SupportedSoftwareVersionGreaterThan>{4}..</SupportedSoftwareVersionGreaterThan>
                                    <DataVersion>1</DataVersion>  
                                    <UserInterfaceVersion>1</UserInterfaceVersion>
                                    </Addin>";

                // The guid is wrapped in braces, e.g. "1234" becomes "{1234}", and fills both
                // ClassId and ClientId.
                var addInFileContent = string.Format(rawAddInFileContent, ("{" + guid + "}"), name, description, assembly, version, "\"");

                Console.WriteLine("Create directory if not exists...");
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }

                Console.WriteLine("Create addin file...");
                // The file name comes from the assembly name minus its extension, e.g.
                // "MyAddIn.dll" gives "MyAddIn.Inventor.addin".
                var pathOfAddinFile = Path.Combine(path, string.Format("{0}.Inventor.addin", Path.GetFileNameWithoutExtension(assembly)));
                if (File.Exists(pathOfAddinFile)) {
                    File.Delete(pathOfAddinFile);
                }
                File.WriteAllText(pathOfAddinFile, addInFileContent);

                Console.WriteLine("Done!");
            } catch (Exception e) {
                Console.WriteLine("Error: {0}", e.Message);
                Environment.ExitCode = 1;
                // Blocks until a line is read, so the error stays on screen before the process
                // ends.
                Console.ReadLine();
            }
        }
    }
}
