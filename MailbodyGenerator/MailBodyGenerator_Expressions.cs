/*
 * Answers the workflow's expression lookups with precompiled C# delegates in place of the Visual
 * Basic texts. Each entry pairs a text and a value-or-reference flag with the names of the
 * locations it needs and a delegate over those locations. A caller first gets an id from
 * CanExecuteExpression, then asks GetRequiredLocations which locations to pass and in what order,
 * and finally calls InvokeExpression with them. The id is simply the entry's index in the list.
 * CompilationFlags supplies the constant that turns the current-directory wrapper on.
 */
namespace __MailbodyGenerator.MailBodyGenerator_D98F3B3A__
{
   [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
   public sealed class CompilationFlags
   {
      public const bool EnableCurrentDirectoryWrapper = true;
   }
}

namespace MailbodyGenerator
{
   public sealed class MailBodyGenerator_Expressions : global::System.Activities.XamlIntegration.ICompiledExpressionRoot
   {
      private sealed record Expression(string Text, bool IsReference, string[] RequiredLocations, global::System.Func<global::System.Collections.Generic.IList<global::System.Activities.Location>, object> Invoke);

      /// <summary>
      /// Has no storage of its own: reading or writing Value goes straight to
      /// Environment.CurrentDirectory, which lets the reference entry for that text serve as an
      /// Assign target.
      /// </summary>
      private sealed class CurrentDirectoryLocation : global::System.Activities.Location
      {
         public override object Value
         {
            get => global::System.Environment.CurrentDirectory;
            set => global::System.Environment.CurrentDirectory = (string)value;
         }
      }

      private readonly global::System.Collections.Generic.List<Expression> expressions;

      public MailBodyGenerator_Expressions(global::System.Activities.Activity rootActivity)
      {
         var resources = new global::System.Resources.ResourceManager("MailbodyGenerator.MailBodyGenerator", typeof(global::MailbodyGenerator.MailBodyGenerator).Assembly);
         string newLine = global::System.Environment.NewLine;
         expressions = new global::System.Collections.Generic.List<Expression>
         {
            new Expression(resources.GetString("rv5"), false, new string[0],
               locations => global::__MailbodyGenerator.MailBodyGenerator_D98F3B3A__.CompilationFlags.EnableCurrentDirectoryWrapper),
            new Expression("System.Environment.CurrentDirectory", false, new string[0],
               locations => global::System.Environment.CurrentDirectory),
            new Expression(resources.GetString("rv13"), false, new string[0],
               locations => new global::System.IO.FileInfo(typeof(global::MailbodyGenerator.MailBodyGenerator).Assembly.Location).Directory.FullName),
            new Expression("____currentDirectory____", false, new[] { "____currentDirectory____" },
               locations => locations[0].Value),
            new Expression(resources.GetString("rv15"), false, new[] { "in_ReceiverName", "in_BodyText", "in_ProcessName" },
               locations => "Dear " + (string)locations[0].Value + "," + newLine + newLine + (string)locations[1].Value + newLine + newLine + "Kind regards," + newLine + (string)locations[2].Value),
            new Expression("System.Environment.CurrentDirectory", true, new string[0],
               locations => new CurrentDirectoryLocation()),
            new Expression("out_BodyText", true, new[] { "out_BodyText" },
               locations => locations[0])
         };
      }

      public bool CanExecuteExpression(string expressionText, bool isReference, global::System.Collections.Generic.IList<global::System.Activities.LocationReference> locations, out int expressionId)
      {
         // The first matching entry wins. An entry qualifies only if every name it requires is
         // among the offered locations; extra offered locations are ignored. No match gives -1 and
         // false.
         expressionId = expressions.FindIndex(expression => expression.Text == expressionText && expression.IsReference == isReference
            && global::System.Array.TrueForAll(expression.RequiredLocations, name => global::System.Linq.Enumerable.Any(locations, location => location.Name == name)));
         return expressionId >= 0;
      }

      public global::System.Collections.Generic.IList<string> GetRequiredLocations(int expressionId)
      {
         return expressions[expressionId].RequiredLocations;
      }

      public object InvokeExpression(int expressionId, global::System.Collections.Generic.IList<global::System.Activities.Location> locations)
      {
         return expressions[expressionId].Invoke(locations);
      }
   }
}
