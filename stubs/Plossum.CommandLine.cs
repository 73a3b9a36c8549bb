// A small working stand-in of the Plossum.CommandLine library, which no package registry here
// serves: only the members that src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Plossum.CommandLine
{
   public class CommandLineManagerAttribute : Attribute
   {
      public string ApplicationName { get; set; }
      public string Copyright { get; set; }
   }

   public class CommandLineOptionAttribute : Attribute
   {
      public string Description { get; set; }
      public int MinOccurs { get; set; }
   }

   // Thrown by an option's setter; its message becomes a parse error as it is.
   public class InvalidOptionValueException : Exception
   {
      public InvalidOptionValueException(string message, bool extendMessage) : base(message) { }
   }

   public class CommandLineParser
   {
      private readonly object mTarget;
      private readonly List<string> mErrors = new List<string>();

      public CommandLineParser(object target) { mTarget = target; }

      public bool HasErrors => mErrors.Count > 0;

      // The parser writes its own usage texts.
      public CommandLineParser UsageInfo => this;

      private List<MemberInfo> Options()
      {
         return new List<MemberInfo>(mTarget.GetType().GetMembers()).FindAll(m => m.IsDefined(typeof(CommandLineOptionAttribute)));
      }

      // Parses the process's own arguments: /Name, -Name or --Name, with the value after ':' or '='
      // or in the next argument; a bool option given alone is true.
      public void Parse()
      {
         string[] args = Environment.GetCommandLineArgs();
         List<MemberInfo> options = Options();
         List<MemberInfo> given = new List<MemberInfo>();
         for (int i = 1; i < args.Length; i++)
         {
            string[] parts = args[i].Split(new char[] { ':', '=' }, 2);
            string name = parts[0].TrimStart('/', '-'), value = parts.Length > 1 ? parts[1] : null;
            MemberInfo member = name.Length < parts[0].Length
               ? options.Find(m => String.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)) : null;
            if (member == null)
            {
               mErrors.Add("Unknown option '" + args[i] + "'.");
               continue;
            }
            given.Add(member);
            PropertyInfo property = member as PropertyInfo;
            Type type = property?.PropertyType ?? ((FieldInfo)member).FieldType;
            if (value == null && type != typeof(bool) && i + 1 < args.Length)
               value = args[++i];
            object converted = value == null && type == typeof(bool) ? true : Convert.ChangeType(value, type);
            try
            {
               if (property != null)
                  property.SetValue(mTarget, converted);
               else
                  ((FieldInfo)member).SetValue(mTarget, converted);
            }
            catch (TargetInvocationException e) when (e.InnerException is InvalidOptionValueException)
            {
               mErrors.Add(e.InnerException.Message);
            }
         }
         foreach (MemberInfo member in options)
            if (member.GetCustomAttribute<CommandLineOptionAttribute>().MinOccurs > 0 && !given.Contains(member))
               mErrors.Add("Missing required option " + member.Name + ".");
      }

      public string GetHeaderAsString(int width)
      {
         CommandLineManagerAttribute manager = mTarget.GetType().GetCustomAttribute<CommandLineManagerAttribute>();
         return Wrap(new List<string> { manager.ApplicationName, manager.Copyright }, width);
      }

      public string GetOptionsAsString(int width)
      {
         return Wrap(Options().ConvertAll(m => ("/" + m.Name).PadRight(16) + m.GetCustomAttribute<CommandLineOptionAttribute>().Description), width);
      }

      public string GetErrorsAsString(int width)
      {
         return Wrap(mErrors, width);
      }

      // Breaks each line at a space so that no line is longer than width.
      private static string Wrap(List<string> lines, int width)
      {
         List<string> result = new List<string>();
         foreach (string line in lines)
         {
            string rest = line;
            int cut;
            while (rest.Length > width && (cut = rest.LastIndexOf(' ', width)) > 0)
            {
               result.Add(rest.Substring(0, cut));
               rest = rest.Substring(cut + 1);
            }
            result.Add(rest);
         }
         return String.Join(Environment.NewLine, result);
      }
   }
}
