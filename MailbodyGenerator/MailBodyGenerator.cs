/*
 * Supplies a workflow activity that fills out_BodyText with a mail body built from
 * in_ReceiverName, in_BodyText and in_ProcessName. The constructor registers the namespaces and
 * assemblies that the expression texts are written against. It also installs a
 * MailBodyGenerator_Expressions instance as the compiled-expression root, so each Visual Basic
 * text in the tree is resolved by exact-text lookup there. The tree is built only when the
 * Implementation delegate runs. It is a TryCatch that, when the flag expression is true, saves the
 * process current directory into a workflow variable, switches to the assembly's folder and
 * assigns the body. The saved directory is restored in Finally, and also in the catch handler
 * before rethrowing. Each build copies ConstructorIdRefDictionary into a fresh IdRefDictionary and
 * then tags two activities through Init.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.Statements;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.ComponentModel;

namespace MailbodyGenerator
{
    /// <summary>
    /// Component-model metadata for designers and tools that list the activity; none of it changes
    /// how the activity runs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("MailbodyGenerator")]
    [System.ComponentModel.DisplayName("MailBodyGenerator")]
    [System.ComponentModel.Description(@"UPTF000000B4eyI8SGVscExpbms+a19fQmFja2luZ0ZpZWxkIjpudWxsLCI8SW5pdGlhbFRvb2x0aXA+a19fQmFja2luZ0ZpZWxkIjpudWxsLCI8VG9vbHRpcD5rX19CYWNraW5nRmllbGQiOm51bGwsIjxWZXJzaW9uPmtfX0JhY2tpbmdGaWVsZCI6MX0=")]
    public  class MailBodyGenerator: System.Activities.Activity
    {
        
        
        /// <summary>
        /// Maps nodes created during construction to id strings; GetImplementation copies these
        /// entries as the starting contents of IdRefDictionary on every build.
        /// </summary>
        internal System.Collections.Generic.Dictionary<object, string> ConstructorIdRefDictionary { get; set; }
        
        /// <summary>
        /// Records the node under idRef and returns the same object, so it can wrap a node inline
        /// inside an initializer; Dictionary.Add throws ArgumentException if the same node is
        /// registered twice.
        /// </summary>
        object InitFromConstructor(object node, string idRef)
        {
            this.ConstructorIdRefDictionary.Add(node, idRef);
            return node;
        }
        
        /// <summary>
        /// Replaced by a fresh copy each time GetImplementation runs, so nodes tagged in one build
        /// never collide with nodes from an earlier build.
        /// </summary>
        internal System.Collections.Generic.Dictionary<object, string> IdRefDictionary { get; set; }
        
        /// <summary>
        /// Same pattern as InitFromConstructor, but for nodes made while building the tree; it
        /// returns object, which is why every call site casts the result back to Activity.
        /// </summary>
        object Init(object node, string idRef)
        {
            this.IdRefDictionary.Add(node, idRef);
            return node;
        }

        /// <summary>
        /// Reads the texts stored under rv5, rv13 and rv15 from the same resource base name that
        /// MailBodyGenerator_Expressions reads, so both sides hold identical strings and the
        /// lookups match. Renaming a key on only one side leaves that expression without a matching
        /// entry.
        /// </summary>
        private System.Resources.ResourceManager _rm = new System.Resources.ResourceManager("MailbodyGenerator.MailBodyGenerator", typeof(MailBodyGenerator).Assembly);

        public  MailBodyGenerator()  {
            // Must be set before the Implementation delegate can run, because GetImplementation
            // passes it to the Dictionary copy constructor, which throws ArgumentNullException on
            // null.
            this.ConstructorIdRefDictionary = new Dictionary<object, string>();
            // Imports assumed by the Visual Basic expression texts that appear in the tree.
            TextExpression.SetNamespacesForImplementation(this, new string[] {
                        "System.Activities",
                        "System.Activities.Statements",
                        "System.Activities.Expressions",
                        "System.Activities.Validation",
                        "System.Activities.XamlIntegration",
                        "Microsoft.VisualBasic",
                        "Microsoft.VisualBasic.Activities",
                        "System",
                        "System.Collections",
                        "System.Collections.Generic",
                        "System.Data",
                        "System.Diagnostics",
                        "System.Drawing",
                        "System.IO",
                        "System.Linq",
                        "System.Net.Mail",
                        "System.Xml",
                        "System.Xml.Linq",
                        "UiPath.Core",
                        "UiPath.Core.Activities",
                        "System.Windows.Markup",
                        "System.Collections.ObjectModel",
                        "System.Reflection",
                        "UiPath.Mail",
                        "UiPath.Mail.Activities.Utils",
                        "UiPath.Mail.Activities.Business.HtmlEditor",
                        "System.Runtime.Serialization",
                        "UiPath.Mail.Activities.Business",
                        "UiPath.Shared.Activities",
                        "UiPath.Shared.Activities.ConnectionService.Contracts"
                    });
            // Assemblies those expression texts may draw on, paired with the namespace list above.
            TextExpression.SetReferencesForImplementation(this, new AssemblyReference[] {
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("Microsoft.VisualBasic") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("mscorlib") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("PresentationCore") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("PresentationFramework") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Activities") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.ComponentModel") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.ComponentModel.TypeConverter") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Configuration.ConfigurationManager") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Console") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Core") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Data") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Drawing") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Linq") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Memory") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Memory.Data") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.ObjectModel") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Private.CoreLib") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Private.DataContractSerialization") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Private.Uri") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Reflection.DispatchProxy") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Reflection.Metadata") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Reflection.TypeExtensions") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Runtime.Serialization.Formatters") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Runtime.Serialization.Primitives") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Security.Permissions") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Xaml") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Xml") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("System.Xml.Linq") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("UiPath.Studio.Constants") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("UiPath.Workflow") },
                        new AssemblyReference() { AssemblyName = new System.Reflection.AssemblyName("WindowsBase") }
                    });
            // A delegate, not a tree: the activity tree is built only when Implementation is
            // invoked, and each invocation builds a new one.
            Implementation = GetImplementation;
            // From here on, every VisualBasicValue and VisualBasicReference in the tree is
            // resolved through this root. Each expression text used below therefore needs an entry
            // there with the identical text, the same value-or-reference flag, and required
            // location names that exist at run time.
            CompiledExpressionInvoker.SetCompiledExpressionRootForImplementation(this, new MailBodyGenerator_Expressions(this));
        }
        
        /// <summary>
        /// Becomes the closing line under "Kind regards,". The property name is the location name
        /// the compiled body expression asks for, so renaming it means renaming that entry in
        /// MailBodyGenerator_Expressions too.
        /// </summary>
        [System.ComponentModel.Category("Input")]
        public System.Activities.InArgument<System.String> in_ProcessName { get; set; }
        
        /// <summary>
        /// Written only by the Assign test step; its compiled reference entry returns the
        /// argument's own location, so the assignment lands here.
        /// </summary>
        [System.ComponentModel.Category("Output")]
        public System.Activities.OutArgument<System.String> out_BodyText { get; set; }
        
        /// <summary>
        /// Placed between the greeting and the closing, with one blank line on each side.
        /// </summary>
        [System.ComponentModel.Category("Input")]
        public System.Activities.InArgument<System.String> in_BodyText { get; set; }
        
        /// <summary>
        /// Inserted after "Dear " and followed by a comma; a null value is concatenated as an empty
        /// string, giving "Dear ,".
        /// </summary>
        [System.ComponentModel.Category("Input")]
        public System.Activities.InArgument<System.String> in_ReceiverName { get; set; }
        
        /// <summary>
        /// Builds the whole run: an outer Sequence that declares the saved-directory variable and
        /// holds one TryCatch. Try saves and switches the directory, then assigns the body. The
        /// catch handler restores and rethrows, and Finally restores again, repeating the same
        /// write when the catch already ran. All three directory steps share one condition text, so
        /// saving and restoring are gated alike.
        /// </summary>
        private Activity GetImplementation()
        {
            // Starts from the constructor's entries, so the two Init calls below add to the copy
            // without touching ConstructorIdRefDictionary itself.
            this.IdRefDictionary = new Dictionary<object, string>(this.ConstructorIdRefDictionary);
            // Holds the directory in effect before the switch. Its Name, not the C# variable, is
            // what the compiled "____currentDirectory____" value expression looks up, so the two
            // strings must stay equal.
            global::System.Activities.Variable<System.String> currentDirectory = new global::System.Activities.Variable<System.String>
            {
                Name = "____currentDirectory____"
            };
            // Resolves to CompilationFlags.EnableCurrentDirectoryWrapper, a constant true, so
            // every If guarded by it takes its Then branch.
            string directoryChangedCondition = _rm.GetString("rv5");
            // Resolves to the full path of the folder holding this activity's assembly, taken from
            // Assembly.Location through FileInfo.Directory; an assembly at
            // D:\bots\MailbodyGenerator.dll gives D:\bots.
            string projectDirectoryExpression = _rm.GetString("rv13");
            // Resolves to "Dear " + receiver + "," + two newlines + body + two newlines + "Kind
            // regards," + newline + process name, using Environment.NewLine. For example, receiver
            // Sales, body Report attached and process Billing give "Dear Sales,", "", "Report
            // attached", "", "Kind regards," and "Billing" as six lines.
            string bodyTextExpression = _rm.GetString("rv15");
            return new System.Activities.Statements.Sequence {
                Variables = {
                    currentDirectory
                },
                Activities = {
                    new global::System.Activities.Statements.TryCatch {
                        // Catch<Exception> matches any exception raised in Try, so the directory
                        // is put back on every failure path before Rethrow passes the original
                        // exception on to the caller.
                        Catches = {
                            new global::System.Activities.Statements.Catch<global::System.Exception>
                            {
                                Action = new global::System.Activities.ActivityAction<global::System.Exception> {
                                    DisplayName = "ActivityAction`1",
                                    Handler = new System.Activities.Statements.Sequence {
                                        Activities = {
                                            new System.Activities.Statements.If {
                                                // Same condition text as the save step, so the
                                                // handler restores only when a save was meant to
                                                // happen.
                                                Condition = new System.Activities.InArgument<System.Boolean>
                                                {
                                                    Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.Boolean>(directoryChangedCondition)
                                                },
                                                Then = new System.Activities.Statements.Sequence {
                                                    Activities = {
                                                        new System.Activities.Statements.Assign {
                                                            // A reference rather than a value: the compiled
                                                            // entry for this text with the reference flag
                                                            // returns a location whose setter writes
                                                            // Environment.CurrentDirectory, so assigning to it
                                                            // changes the process's current directory.
                                                            To = new global::System.Activities.OutArgument<System.String>
                                                            {
                                                                EvaluationOrder = -1,
                                                                Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicReference<System.String>
                                                                {
                                                                    // Matched with isReference true; the identical text
                                                                    // with false is a separate entry that only reads the
                                                                    // directory.
                                                                    ExpressionText = "System.Environment.CurrentDirectory",
                                                                    Result = null,
                                                                    DisplayName = "VisualBasicReference<String>"
                                                                }
                                                            },
                                                            Value = new System.Activities.InArgument<System.String>
                                                            {
                                                                Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.String>("____currentDirectory____")
                                                            },
                                                            DisplayName = "Assign"
                                                        }
                                                    },
                                                    DisplayName = "Sequence"
                                                },
                                                DisplayName = "If"
                                            },
                                            new System.Activities.Statements.Rethrow {
                                                DisplayName = "Rethrow"
                                            }
                                        },
                                        DisplayName = "Sequence"
                                    }
                                }
                            }
                        },
                        Try = new System.Activities.Statements.Sequence {
                            Activities = {
                                new System.Activities.Statements.If {
                                    // Runs first inside Try, so the directory is saved and
                                    // switched before the body expression is evaluated.
                                    Condition = new System.Activities.InArgument<System.Boolean>
                                    {
                                        Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.Boolean>(directoryChangedCondition)
                                    },
                                    Then = new System.Activities.Statements.Sequence {
                                        Activities = {
                                            new System.Activities.Statements.Assign {
                                                // Saving must come before switching: with the two
                                                // Assigns reversed, the variable would capture the
                                                // assembly folder and the restores would never
                                                // return to the caller's directory.
                                                To = new global::System.Activities.OutArgument<System.String>
                                                {
                                                    EvaluationOrder = -1,
                                                    Expression = new global::System.Activities.Expressions.VariableReference<System.String>
                                                    {
                                                        // Must be the same Variable instance declared in the
                                                        // outer Sequence, so the write goes straight to that
                                                        // variable's location instead of through an
                                                        // expression lookup.
                                                        Variable = currentDirectory,
                                                        Result = null,
                                                        DisplayName = "VariableReference<String>"
                                                    }
                                                },
                                                Value = new System.Activities.InArgument<System.String>
                                                {
                                                    Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.String>("System.Environment.CurrentDirectory")
                                                },
                                                DisplayName = "Assign"
                                            },
                                            new System.Activities.Statements.Assign {
                                                To = new global::System.Activities.OutArgument<System.String>
                                                {
                                                    // Switching sets the current directory for the whole
                                                    // process, so relative paths used anywhere in the
                                                    // process resolve against the assembly folder until
                                                    // Finally restores it.
                                                    EvaluationOrder = -1,
                                                    Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicReference<System.String>
                                                    {
                                                        ExpressionText = "System.Environment.CurrentDirectory",
                                                        Result = null,
                                                        DisplayName = "VisualBasicReference<String>"
                                                    }
                                                },
                                                Value = new System.Activities.InArgument<System.String>
                                                {
                                                    Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.String>(projectDirectoryExpression)
                                                },
                                                DisplayName = "Assign"
                                            }
                                        },
                                        DisplayName = "Sequence"
                                    },
                                    DisplayName = "If"
                                },
                                (Activity)Init(new System.Activities.Statements.Sequence {
                                    Activities = {
                                        (Activity)Init(new global::System.Activities.Statements.Assign {
                                            // Produces the result: the value is the body
                                            // expression and the target is the out_BodyText
                                            // reference. Init tags this step as Assign_2 and its
                                            // enclosing Sequence as Sequence_1 in IdRefDictionary.
                                            DisplayName = "Assign test",
                                            To = new global::System.Activities.OutArgument<System.String>
                                            {
                                                EvaluationOrder = -1,
                                                Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicReference<System.String>
                                                {
                                                    // Its compiled entry requires a location named
                                                    // out_BodyText and returns that location itself, so
                                                    // the out argument must be offered under exactly
                                                    // this name.
                                                    ExpressionText = "out_BodyText",
                                                    Result = null,
                                                    DisplayName = "VisualBasicReference<String>"
                                                }
                                            },
                                            Value = new System.Activities.InArgument<System.String>
                                            {
                                                Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.String>(bodyTextExpression)
                                            }
                                        }, "Assign_2")
                                    },
                                    DisplayName = "Sequence"
                                }, "Sequence_1")
                            },
                            DisplayName = "Sequence"
                        },
                        Finally = new System.Activities.Statements.If {
                            Condition = new System.Activities.InArgument<System.Boolean>
                            {
                                Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.Boolean>(directoryChangedCondition)
                            },
                            Then = new System.Activities.Statements.Sequence {
                                Activities = {
                                    new System.Activities.Statements.Assign {
                                        // Runs whether Try completed or threw, writing the saved
                                        // value back through the same current-directory reference
                                        // used when switching.
                                        To = new global::System.Activities.OutArgument<System.String>
                                        {
                                            EvaluationOrder = -1,
                                            Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicReference<System.String>
                                            {
                                                ExpressionText = "System.Environment.CurrentDirectory",
                                                Result = null,
                                                DisplayName = "VisualBasicReference<String>"
                                            }
                                        },
                                        Value = new System.Activities.InArgument<System.String>
                                        {
                                            Expression = new global::Microsoft.VisualBasic.Activities.VisualBasicValue<System.String>("____currentDirectory____")
                                        },
                                        DisplayName = "Assign"
                                    }
                                },
                                DisplayName = "Sequence"
                            },
                            DisplayName = "If"
                        },
                        DisplayName = "TryCatch"
                    }
                },
                DisplayName = "Sequence"
            };
        }
    }
}
