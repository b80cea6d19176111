/*
 * Supplies an IEC graphic editor with the function blocks and variables it may reference, without
 * running a compiler. After framework startup it caches one POU per name in the STANDARD_FBs
 * setting. Each time an editor frame is initialized, it announces those POUs plus the function
 * blocks found in all open solutions. It then announces the variables parsed from the document's
 * sibling variable worksheets and from the project's global and exchange variable files.
 * Initialize(IEditorFrame2) relies on StartupCompleted having already set solutionManager. The
 * class is its own name-based comparer, used to drop user function blocks whose names repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syritia.Components;
using Syritia.UIFramework;
using Syritia.Project;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Graphic;
using System.IO;

namespace ProjectComparerTool
{
    public class PseudoCompilerContext : SyritiaComponent, IEditorInitializer, IEqualityComparer<Syritia.Compiler.Model.ProgramOrganizationUnit>
    {
        const string StandardPragma = "Standard";

        const string PouName = "ProgramOrganizationUnit";

        /// <summary>
        /// Tried first on each line: for "Start AT %IX0.0 : BOOL;" group 1 is "Start" and group 2
        /// "BOOL", letters only.
        /// </summary>
        static System.Text.RegularExpressions.Regex globalVarRegex = new System.Text.RegularExpressions.Regex(@"(.+) AT %.+:\s*([A-Za-z]+)", System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Fallback that needs a ';': for "Speed : INT := 5;" group 1 trims to "Speed" and group 2
        /// is "INT".
        /// </summary>
        static System.Text.RegularExpressions.Regex localVarRegex = new System.Text.RegularExpressions.Regex(@"(.+?):\s*(\S*).*;", System.Text.RegularExpressions.RegexOptions.Compiled);

        ISolutionManagerService solutionManager;

        /// <summary>
        /// Filled once in ComponentFramework_StartupCompleted and reused for every editor frame.
        /// </summary>
        readonly List<ProgramOrganizationUnit> safetyPous = new List<ProgramOrganizationUnit>();

        readonly CompilerProject dummyParentProject;

        readonly ProgramOrganizationUnit dummyCurrentPou;

        public PseudoCompilerContext() {
            // Each announced POU list names dummyCurrentPou as the current unit, and createUserPou
            // registers user POUs here, so both exist from construction on.
            this.dummyParentProject = new CompilerProject();
            this.dummyCurrentPou = new ProgramOrganizationUnit();
            dummyParentProject.ProgramOrganizationUnits.Add(this.dummyCurrentPou);
        }

        public override void Initialize()
        {
            base.ComponentFramework.StartupCompleted += new EventHandler(this.ComponentFramework_StartupCompleted);
        }

        public void Initialize(IEditorFrame2 editorFrame)
        {
            IIecGraphicEditor iecEditor = editorFrame.Control as IIecGraphicEditor;

            // Standard POUs come first and are not checked against user names; only the user list
            // is deduplicated.
            var visiblePous = this.safetyPous.Concat(this.buildUserPous());
            iecEditor.AnnouncePouList(visiblePous,this.dummyCurrentPou);

            // Searches every open solution for the node with this document's Uri; First throws if
            // none has it.
            var node = this.solutionManager.OpenSolutions.Select(s => s.GetContentNode(editorFrame.Document.Uri)).First(n => n != null);
            var localVariables = this.parseLocalVariables(node);
            var globalVariables = this.parseGlobalVariables(node);
            iecEditor.AnnounceLocalVariableList(localVariables.Concat(globalVariables));
        }

        public bool Equals(ProgramOrganizationUnit x, ProgramOrganizationUnit y) {
            // Name-only equality lets Distinct(this) in buildUserPous keep the first function
            // block of each name.
            return x.Name == y.Name;
        }

        public int GetHashCode(ProgramOrganizationUnit obj) {
            return obj.Name.GetHashCode();
        }

        private void ComponentFramework_StartupCompleted(object sender, EventArgs e) {
            this.solutionManager = this.ComponentFramework.GetService<ISolutionManagerService>();
            this.safetyPous.AddRange(this.buildSafetyPous());
        }

        private List<ProgramOrganizationUnit> buildSafetyPous() {
            var pous = new List<ProgramOrganizationUnit>();
            pous.AddRange(
                Properties.Settings.Default.STANDARD_FBs.OfType<string>().Select(name => createStandardPou(name))
            );
            return pous;
        }

        private List<ProgramOrganizationUnit> buildUserPous() {
            var pous = new List<ProgramOrganizationUnit>();
            IEnumerable<ContentNode> nodes = this.solutionManager.OpenSolutions.SelectMany(s => s.Content.TraverseTree()).Where(n => isFunctionBlock(n));
            pous.AddRange(
                nodes.Select(node => this.createUserPou(node)).Distinct(this)
            );
            return pous;
        }

        private static bool isFunctionBlock(ContentNode node) {
            // All three must hold: the node type, a Kind entry, and that entry being the string
            // FunctionBlock.
            return node.NodeType == PouName && node.UserData.ContainsKey("Kind") && (string)node.UserData["Kind"] == "FunctionBlock";
        }

        private ProgramOrganizationUnit createUserPou(ContentNode node) {
            ProgramOrganizationUnit pou = new ProgramOrganizationUnit();
            pou.Kind = PouKind.FunctionBlock;
            // Every ".pou" is removed, so "Motor.pou" becomes "Motor".
            pou.Name = node.Name.Replace(".pou", "");
            // Replaces a user POU of the same name, so the dummy project holds each name once.
            this.dummyParentProject.ProgramOrganizationUnits[pou.Name] = pou;
            return pou;
        }

        private static ProgramOrganizationUnit createStandardPou(string name) {
            ProgramOrganizationUnit pou = new ProgramOrganizationUnit(name, PouKind.FunctionBlock);
            pou.Pragmas.Add(StandardPragma, null);
            return pou;
        }

        private IEnumerable<Variable> parseLocalVariables(ContentNode node) {
            // Local variables are those in VariableWorksheet nodes that share the document's
            // parent node.
            var varNodes = node.Parent.Nodes.Where(n => n.NodeType == "VariableWorksheet").ToList();
            return varNodes.SelectMany(n => parseVariablesCore(n));
        }

        private static IEnumerable<Variable> parseVariablesCore(ContentNode var) {
            var variables=new List<Variable>();
            using(var r=new StreamReader(var.OpenRead(), System.Text.Encoding.UTF8)) {
                // Splitting on \n alone leaves a \r on CRLF lines, which the Trim below removes
                // before matching.
                var lines=r.ReadToEnd().Split(new string[] {"\n"},StringSplitOptions.RemoveEmptyEntries);
                // Lines matching neither pattern, such as VAR or END_VAR, give null and are
                // dropped.
                var vars=lines.Select(l => createVariable(l.Trim())).Where(v => v!=null);
                variables.AddRange(vars);
            }
            return variables;
        }

        private IEnumerable<Variable> parseGlobalVariables(ContentNode node) {
            // Global_Variables.var files come before Exchange_Variables.var files, each found
            // anywhere under the parent project.
            var varNodes=Extensions.ParentProject(node).TraverseTree().Where(n => n.Name.Equals("Global_Variables.var")).ToList();
            varNodes.AddRange(Extensions.ParentProject(node).TraverseTree().Where(n => n.Name.Equals("Exchange_Variables.var")));
            return varNodes.SelectMany(n => parseVariablesCore(n));
        }

        private static Variable createVariable(string line) {
            Variable var=null;
            // Order matters: the local pattern also matches AT lines but would keep the address in
            // the name, as "Start AT %IX0.0".
            var match = globalVarRegex.Match(line);
            if (!match.Success) {
                match = localVarRegex.Match(line);
            }
            if (match.Success) {
                string id=match.Groups[1].Value.Trim();
                string type=match.Groups[2].Value.Trim();
                var=new Variable(id,type);
            }
            return var;
        }
    }
}
