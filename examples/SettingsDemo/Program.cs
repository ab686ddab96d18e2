/*
 * Command-line tool for an XML settings file. With a fourth argument it first stores VALUE under
 * SECTION/NAME, then prints the stored value and each child of the section. A file that cannot be
 * used as settings ends the run with code 1, and too few arguments end it with code 2.
 */
using System;
using SettingsXML;

namespace SettingsDemo
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("SettingsDemo FILE SECTION NAME [VALUE]");
                return 2;
            }
            cSettings cConfig = new cSettings(args[0]);
            try
            {
                if (args.Length > 3)
                { cConfig.WriteSetting(args[1], args[2], args[3], false); }
                Console.WriteLine(args[2] + " = " + cConfig.ReadSetting(args[1], args[2]));
                // The path is the root name plus the section, such as Settings/Window. The result
                // is null when the section is absent.
                string[] sChildren = cConfig.GetAllChildOfNode(cConfig.Root + "/" + args[1]);
                if (sChildren != null)
                {
                    foreach (string sChild in sChildren)
                    { Console.WriteLine(sChild); }
                }
            }
            catch (RegistryOperationsException)
            {
                Console.WriteLine(cConfig.FileName + ": not a settings file that can be used");
                return 1;
            }
            return 0;
        }
    }
}
