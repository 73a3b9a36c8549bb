/*
 * Declares the registry writer's command-line options: three required string options, each of
 * which throws InvalidOptionValueException when set to null or empty, plus an optional Help flag.
 * Program hands an instance to Plossum's CommandLineParser to fill, then reads the properties.
 */
using System;

using Plossum.CommandLine;

namespace WriteRegistry
{
   [CommandLineManager(ApplicationName = "WriteRegistry", Copyright = "Copyright(c) 2008 ZalveTor")]
   class ParseCmdLine
   {
      private string mRegistryPath;
      private string mKeyValue;
      private string mKeyData;

      /// <summary>
      /// MinOccurs = 1 makes this option mandatory, so leaving it out gives the parser errors.
      /// </summary>
      [CommandLineOption(Description = "Specifies target registry path", MinOccurs = 1)]
      public string RegistryPath
      {
         get { return mRegistryPath; }
         set
         {
            if (String.IsNullOrEmpty(value))
               throw new InvalidOptionValueException("The target registry path must not be empty.", false);
            mRegistryPath = value;
         }
      }

      [CommandLineOption(Description = "Specifies the key value", MinOccurs = 1)]
      public string KeyValue
      {
         get { return mKeyValue; }
         set
         {
            if (String.IsNullOrEmpty(value))
               throw new InvalidOptionValueException("The value for the registry key must not be empty.", false);
            mKeyValue = value;
         }
      }
      [CommandLineOption(Description = "Specifies the key data", MinOccurs = 1)]
      public string KeyData
      {
         get { return mKeyData; }
         set
         {
            if (String.IsNullOrEmpty(value))
               throw new InvalidOptionValueException("The value for the registry key must not be empty.", false);
            mKeyData = value;
         }
      }

      [CommandLineOption(Description = "Displays this help information")]
      public bool Help = false;

   }
}
