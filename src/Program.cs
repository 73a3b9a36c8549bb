/*
 * Parses the command line into ParseCmdLine and prints the usage header, then shows help, shows
 * errors, or writes one string value under HKEY_LOCAL_MACHINE. It returns 0 for help or success
 * and -1 for parse errors.
 */
using System;
using Plossum.CommandLine;
using Microsoft.Win32;

namespace WriteRegistry
{
   class Program
    {
      static int Main(string[] args)
      {
         
         // Command-line parser 
         ParseCmdLine commandline = new ParseCmdLine();
         CommandLineParser parser = new CommandLineParser(commandline);
         parser.Parse();
         Console.WriteLine(parser.UsageInfo.GetHeaderAsString(78));
         // Help is checked before errors, so asking for help with required options missing still
         // prints the options and exits with 0.
         if (commandline.Help)
         {
            Console.WriteLine(parser.UsageInfo.GetOptionsAsString(78));   // Display commandline options
            return 0;
         } else if (parser.HasErrors)
         {
            Console.WriteLine(parser.UsageInfo.GetErrorsAsString(78));
            return -1;
         } else { 

            // Obtain commandline options 
            string registrypath = commandline.RegistryPath;
            string keyvalue = commandline.KeyValue;
            string keydata = commandline.KeyData;
            Console.WriteLine("Writing to registry path: " + registrypath + " , Value=" + keyvalue + " , Data=" + keydata);

            // Create/Obtain subkey, set keys
            RegistryKey subkey = Registry.LocalMachine.CreateSubKey(registrypath);
            subkey.SetValue(keyvalue, keydata);
            subkey.Close();
            return 0;
         }
      }
   }
}
