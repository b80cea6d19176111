// Stand-in: the engineering program's compiler build tasks. ResolveReferencesTask loads each
// referenced PLC library into a CompilerProject of its functions and function blocks, as the
// library assembly declares them (plus the IEC operators the compiler builds in); those of a
// [SafeType] class and the safety library's operators are safe types. CompileTask compiles the
// project's POUs: their variable worksheets and their ST code worksheets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Components;

namespace EngineeringHost
{
    /// <summary>
    /// Sets the Data of each "Reference" item to the CompilerProject of the library its HintPath
    /// names.
    /// </summary>
    public class ResolveReferencesTask : IBuildTask
    {
        /// <summary>
        /// The operators the compiler builds in: name, inputs, input type, result type. The safety
        /// library has them with "_S" on safe types.
        /// </summary>
        private static readonly string[][] Operators =
        {
            new[] { "ADD SUB MUL DIV MOD", "IN1 IN2", "ANY_NUM", "ANY_NUM" },
            new[] { "AND OR XOR", "IN1 IN2", "ANY_BIT", "ANY_BIT" },
            new[] { "NOT", "IN", "ANY_BIT", "ANY_BIT" },
            new[] { "EQ NE LT GT LE GE", "IN1 IN2", "ANY_ELEMENTARY", "BOOL" }
        };

        public bool Execute(IBuildContext buildContext)
        {
            foreach (var reference in CompileTask.Items(buildContext, "Reference"))
            {
                var path = reference.MetaData["HintPath"].Replace("$(CoreLibrariesPath)", buildContext.Properties["CoreLibrariesPath"]);
                reference.Data = Load(reference.Name, Assembly.LoadFrom(path));
            }

            return true;
        }

        private static CompilerProject Load(string name, Assembly assembly)
        {
            var library = new CompilerProject { Name = name };
            foreach (var type in assembly.GetExportedTypes())
            {
                var kind = CustomAttributeData.GetCustomAttributes(type).FirstOrDefault(a => a.AttributeType.Name == "FUNCTIONAttribute" || a.AttributeType.Name == "FUNCTION_BLOCKAttribute");
                if (kind != null)
                {
                    var isFunction = kind.AttributeType.Name == "FUNCTIONAttribute";
                    var pou = new ProgramOrganizationUnit(type.Name, isFunction ? PouKind.Function : PouKind.FunctionBlock)
                    {
                        IsSafeType = CustomAttributeData.GetCustomAttributes(type).Any(a => a.AttributeType.Name == "SafeTypeAttribute")
                    };
                    var variables = new VariableWorksheet(type.Name);
                    var process = type.GetMethod("__Process");
                    var pins = isFunction ? process.GetParameters().Select(p => Pin(p.Name, CustomAttributeData.GetCustomAttributes(p)))
                        : type.GetFields().Select(f => Pin(f.Name, CustomAttributeData.GetCustomAttributes(f)));
                    foreach (var pin in pins.Where(p => p != null))
                    {
                        variables.Variables.Add(pin);
                    }

                    if (isFunction)
                    {
                        variables.Variables.Add(new Variable(type.Name, (string)kind.ConstructorArguments[0].Value) { Kind = VariableKind.Output });
                    }

                    pou.VariableWorksheets.Add(variables);
                    library.ProgramOrganizationUnits.Add(pou);
                }
            }

            var safe = name == "Iec61131Safety.dll";
            if (safe || name == "Iec61131Standard.dll")
            {
                foreach (var declaration in Operators)
                {
                    foreach (var operatorName in declaration[0].Split(' ').Select(n => safe ? n + "_S" : n).Where(n => library.ProgramOrganizationUnits[n] == null))
                    {
                        var variables = new VariableWorksheet(operatorName);
                        foreach (var input in declaration[1].Split(' '))
                        {
                            variables.Variables.Add(new Variable(input, SafeType(declaration[2], safe)) { Kind = VariableKind.Input });
                        }

                        variables.Variables.Add(new Variable(operatorName, SafeType(declaration[3], safe)) { Kind = VariableKind.Output });
                        var pou = new ProgramOrganizationUnit(operatorName, PouKind.Function) { IsSafeType = safe };
                        pou.VariableWorksheets.Add(variables);
                        library.ProgramOrganizationUnits.Add(pou);
                    }
                }
            }

            return library;
        }

        private static string SafeType(string type, bool safe)
        {
            return safe ? type.Replace("ANY_", "ANY_SAFE").Replace("BOOL", "SAFEBOOL") : type;
        }

        /// <summary>
        /// An input or output of a VAR_INPUT or VAR_OUTPUT attribute, or null.
        /// </summary>
        private static Variable Pin(string name, IEnumerable<CustomAttributeData> attributes)
        {
            var attribute = attributes.FirstOrDefault(a => a.AttributeType.Name == "VAR_INPUTAttribute" || a.AttributeType.Name == "VAR_OUTPUTAttribute");
            return attribute == null ? null : new Variable(name, (string)attribute.ConstructorArguments[0].Value)
            {
                Kind = attribute.AttributeType.Name == "VAR_INPUTAttribute" ? VariableKind.Input : VariableKind.Output
            };
        }
    }

    /// <summary>
    /// Compiles the POUs of the build into the "CompilerProject" item, whose libraries are the
    /// resolved references, and each ST code worksheet into a "CompiledCodeWorksheet" item. A
    /// syntax error is logged at its worksheet, with its help topic, and fails the task.
    /// </summary>
    public class CompileTask : IBuildTask
    {
        /// <summary>
        /// The help topic of the ST parser's syntax errors.
        /// </summary>
        private static readonly Uri SyntaxErrorHelp = new Uri("help://StCompiler/stp/#SyntaxError");

        public bool Execute(IBuildContext buildContext)
        {
            var information = (IBuildInformationService)buildContext.GetService(typeof(IBuildInformationService));
            var project = new CompilerProject { Name = buildContext.Properties["ProjectName"] };
            foreach (var reference in Items(buildContext, "Reference").Where(r => r.Data is CompilerProject))
            {
                project.Libraries[reference.Name] = (CompilerProject)reference.Data;
            }

            var success = true;
            foreach (var pouItem in Items(buildContext, "ProgramOrganizationUnit"))
            {
                string kind;
                pouItem.MetaData.TryGetValue("Kind", out kind);
                var pou = new ProgramOrganizationUnit(Path.GetFileNameWithoutExtension(pouItem.Name), (PouKind)Enum.Parse(typeof(PouKind), kind ?? "Program"));
                var method = new Method(MethodType.CodeWorksheet);
                pou.Methods.Add(method);
                project.ProgramOrganizationUnits.Add(pou);
                var prefix = pouItem.Uri.OriginalString + "/";
                foreach (var item in Items(buildContext, "VariableWorksheet").Where(i => i.Uri.OriginalString.StartsWith(prefix, StringComparison.Ordinal)))
                {
                    pou.VariableWorksheets.Add(StParser.ParseVariableWorksheet(item.Name, Read(information, item)));
                }

                foreach (var item in Items(buildContext, "CodeWorksheet").Where(i => i.Uri.OriginalString.StartsWith(prefix, StringComparison.Ordinal) && i.MetaData.Contains(new KeyValuePair<string, string>("Type", ".st"))))
                {
                    try
                    {
                        var worksheet = StParser.ParseCodeWorksheet(item.Uri.OriginalString, Read(information, item));
                        worksheet.TimeStamp = DateTime.Now;
                        method.CodeWorksheets.Add(worksheet);
                        buildContext.AddItem(new BuildItem("CompiledCodeWorksheet", item.Name) { Uri = item.Uri, Data = worksheet });
                    }
                    catch (FormatException e)
                    {
                        buildContext.MessageLog.Message(item.Name + ": " + e.Message, null, item.Uri, SyntaxErrorHelp, MessageSeverity.Error);
                        success = false;
                    }
                }
            }

            buildContext.AddItem(new BuildItem("CompilerProject", project.Name) { Data = project });
            return success;
        }

        /// <summary>
        /// The context's items of the type, or none.
        /// </summary>
        internal static IEnumerable<BuildItem> Items(IBuildContext buildContext, string type)
        {
            IList<BuildItem> items;
            return buildContext.Items.TryGetValue(type, out items) ? items.ToArray() : new BuildItem[0];
        }

        /// <summary>
        /// The text of an item's content; the stream stays open at its end for later tasks.
        /// </summary>
        private static string Read(IBuildInformationService information, BuildItem item)
        {
            information.QueryBuildItemData(item);
            return new StreamReader((Stream)item.Data, Encoding.UTF8).ReadToEnd();
        }
    }
}
