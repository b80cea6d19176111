/*
 * Compares the reference and new copies of the Plant project in a ComparerSession and checks the
 * differences window, the graphic views it opens, and the compare and reader services on inline
 * FBD XML. Differences lists each changed worksheet as a line with its entries below it, indented
 * by one space; the tree nodes that Select searches carry the same text without that space. Most
 * control access runs inside ComparerSession.Ui, and private state of views and components is read
 * by reflection through Field. Select and Click act as the user does, picking a tree node or
 * pressing the mouse on a drawn object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ProjectComparerTool;
using Syritia.Compiler.Model;
using Syritia.Components;
using Syritia.Graphic;
using Syritia.ProjectCompare;
using Xunit;

namespace Syritia.Tests
{
    public class WorksheetCompareTests
    {
        /// <summary>
        /// This is the header line of the Main worksheet, first in the differences list and not
        /// indented.
        /// </summary>
        private const string Main = "Updating Code worksheet 'Main'";

        /// <summary>
        /// Holds four top-level objects: input A (1) wired to IN1 of an AND block (2), whose OUT
        /// feeds output B (3), and a comment (4). The reader numbers the AND's two pins 5 and 6,
        /// after the highest object id.
        /// </summary>
        private const string Body = "<FBD>"
            + "<inVariable localId=\"1\"><position x=\"10\" y=\"10\"/><expression>A</expression></inVariable>"
            + "<block localId=\"2\" typeName=\"AND\"><position x=\"100\" y=\"10\"/><inputVariables><variable formalParameter=\"IN1\"><connectionPointIn><connection refLocalId=\"1\"/></connectionPointIn></variable></inputVariables><outputVariables><variable formalParameter=\"OUT\"/></outputVariables></block>"
            + "<outVariable localId=\"3\"><position x=\"200\" y=\"10\"/><connectionPointIn><connection refLocalId=\"2\" formalParameter=\"OUT\"/></connectionPointIn><expression>B</expression></outVariable>"
            + "<comment localId=\"4\"><position x=\"10\" y=\"50\"/><content>Note</content></comment>"
            + "</FBD>";

        /// <summary>
        /// The new project's worksheet shows on the left and the reference's on the right.
        /// Selecting an entry marks its object on each side; clicking object 9 on the left selects
        /// the F_TRIG_1 insert and marks 9 only there.
        /// </summary>
        [Fact]
        public void SelectingWorksheetEntriesShowsBothModelsAndSelectsAcrossWindows()
        {
            using (var session = Compare(ComparerSession.Projects))
            {
                // Exactly one editor has document type .fbdscript, and its control is the
                // side-by-side view that holds both titles.
                var view = ComparerSession.Ui(() => (ISideBySideDifferenceView)session.UIFramework.Editors.Single(f => f.DocumentType == ".fbdscript").Control);
                Assert.Equal(@"Plant2\Main\Main|Plant\Main\Main", ComparerSession.Ui(() => view.LeftTitle + "|" + view.RightTitle));
                Assert.Equal(
                    new[]
                    {
                        Main, " Moving Function block 'TON_1 : TON'", " Renaming Graphic variable from 'Motor' to 'Fan'",
                        " Deleting Function block 'R_TRIG_1 : R_TRIG'", " Deleting Connection 'R_TRIG_1.Q -> Alarm'",
                        " Inserting Connection 'F_TRIG_1.Q -> Alarm'", " Inserting Function block 'F_TRIG_1 : F_TRIG'",
                    },
                    session.Differences.Take(7));
                var left = Side(session, @"Plant2\Main\Main");
                var right = Side(session, @"Plant\Main\Main");

                // The text given has no leading space, since tree nodes lack the indent that
                // Differences gives entries.
                Select(session, "Moving Function block 'TON_1 : TON'");
                Assert.Equal(new[] { "2" }, Marks(left));
                Assert.Equal(new[] { "2" }, Marks(right));

                ComparerSession.Ui(() => Click(left, "9"));
                Assert.Equal("Inserting Function block 'F_TRIG_1 : F_TRIG'", ComparerSession.Ui(() => session.DifferencesWindow.SelectedDifference.Description));
                Assert.Equal(new[] { "9" }, Marks(left));
                Assert.Empty(Marks(right));
            }
        }

        [Fact]
        public void WorksheetChangedOnlyWhereNoCodeChangesHasNoCodeRelevantChanges()
        {
            using (var session = Compare(ComparerSession.Projects))
            {
                // Valve is listed as an updated worksheet, yet its only entry line says no code
                // relevant changes.
                Select(session, "Updating Code worksheet 'Valve'");

                Assert.Equal(new[] { " No code relevant changes found" }, Children(session, "Updating Code worksheet 'Valve'"));
            }
        }

        [Fact]
        public void CompareWorksheetsCommandListsEveryChangedWorksheetsEntries()
        {
            using (var session = Compare(ComparerSession.Projects))
            {
                // Run through the command manager, the command fills the entries of each changed
                // worksheet, here Valve and Lamp, without either being selected first.
                ComparerSession.Ui(() => session.Framework.GetService<ISyritiaCommandManager>().Execute("ProjectComparer.CompareWorksheets", null, null));

                Assert.Equal(new[] { " No code relevant changes found" }, Children(session, "Updating Code worksheet 'Valve'"));
                Assert.Equal(
                    new[] { " Updating Contact 'Start'", " Deleting Connection 'Start -> Lamp'", " Inserting Connection 'Stop -> Lamp'", " Inserting Contact 'Stop'" },
                    Children(session, "Updating Code worksheet 'Lamp'"));
            }
        }

        [Fact]
        public void GraphicViewsGetThePousOnceAndTheWorksheetsVariables()
        {
            using (var session = Compare(ComparerSession.Projects))
            {
                foreach (var title in new[] { @"Plant2\Main\Main", @"Plant\Main\Main" })
                {
                    var view = Side(session, title);
                    var pous = Field<List<ProgramOrganizationUnit>>(view, "pous");
                    Assert.Equal(58, pous.Select(p => p.Name).Distinct().Count());
                    Assert.Equal(56, pous.Count(p => p.Pragmas.ContainsKey("Standard")));
                    Assert.Equal(new[] { "Valve", "New" }, pous.Where(p => !p.Pragmas.ContainsKey("Standard")).Select(p => p.Name));
                    Assert.Equal(
                        "Start:BOOL Count:INT Motor:BOOL Alarm:BOOL Fan:BOOL Lamp:BOOL Stop:BOOL",
                        string.Join(" ", Field<List<Variable>>(view, "localVariables").Select(v => v.Name + ":" + v.DataType)));
                }

                // After its first POU, the pseudo compiler context's parent project holds the same
                // two project POUs.
                var project = Field<CompilerProject>(session.Framework.GetComponent("PseudoCompilerContext"), "dummyParentProject");
                Assert.Equal(new[] { "Valve", "New" }, project.ProgramOrganizationUnits.Skip(1).Select(p => p.Name));
            }
        }

        [Fact]
        public void WorksheetOnOneSideOnlyShowsItsOneModelWithoutEntries()
        {
            var projects = ComparerSession.CopyProjects();
            var project = Path.Combine(projects, "new/Plant2.plcproj");
            // Adding a Node for Extra.fbd before the Main.var node makes Extra a code worksheet of
            // Plant2 only; Replace acts on every match of that node start.
            File.WriteAllText(project, File.ReadAllText(project).Replace("<Node Name=\"Main.var\"", "<Node Name=\"Extra.fbd\" Type=\"CodeWorksheet\"><UserData Type=\".fbd\" /></Node><Node Name=\"Main.var\""));
            // Extra's body is the four-object Body, so its one view should show four top-level
            // objects.
            File.WriteAllText(Path.Combine(projects, "new/Plant2/Logical Elements/Main.pou/Extra.fbd"), Body);
            using (var session = Compare(projects))
            {
                var entry = session.Differences.Single(d => d.Contains("'Extra'"));
                Select(session, entry);

                var sides = ComparerSession.Ui(() => session.UIFramework.Editors.Where(f => f.DocumentType == ".fbd").ToList());
                Assert.Equal(@"Plant2\Main\Extra", sides.Single().Caption);
                // The AND's two pins have a parent, so they fall outside this count of four.
                Assert.Equal(4, ComparerSession.Ui(() => ((GraphicView)sides.Single().Control).Data.GraphicObjects.Count(o => o.Parent == null)));
                // The one-sided worksheet gets no entry lines below it.
                Assert.Empty(Children(session, entry));
            }
        }

        /// <summary>
        /// Body is the source and its edited copy the reference. An entry reads its description and
        /// then [source|reference] ids, with one side empty where the object exists on only one
        /// side. Moving the comment from y 50 to 90 gives no entry, while moving the AND from x 100
        /// to 120 does. The wire into IN1 is located at 5#1, that is, pin 5 and the object 1 it
        /// came from. The last row adds a second input A at the same position, reported as an
        /// insert of id 8.
        /// </summary>
        [Theory]
        [InlineData("", "", "")]
        [InlineData("y=\"50\"", "y=\"90\"", "")]
        [InlineData("x=\"100\"", "x=\"120\"", "Moving Function 'AND' [2|2]")]
        [InlineData("<expression>B", "<expression>C", "Renaming Graphic variable from 'B' to 'C' [3|3]")]
        [InlineData("typeName=\"AND\"", "typeName=\"OR\"", "Updating Function 'AND' with 'OR' [2|2]")]
        [InlineData("\"IN1\"", "\"IN1\" negated=\"true\"", "Updating Function 'AND' [2|2]")]
        [InlineData("<content>Note", "<content>Other", "Updating Comment 'Note' with 'Other' [4|4]")]
        [InlineData("</FBD>", "<inVariable localId=\"5\"><position x=\"10\" y=\"90\"/><expression>C</expression></inVariable></FBD>", "Inserting Graphic variable 'C' [|5]")]
        [InlineData("<connection refLocalId=\"1\"/>", "", "Deleting Connection 'A -> AND.IN1' [5#1|]")]
        [InlineData("<expression>A</expression></inVariable>", "<expression>A</expression></inVariable><inVariable localId=\"8\"><position x=\"10\" y=\"10\"/><expression>A</expression></inVariable>", "Inserting Graphic variable 'A' [|8]")]
        public void ComparerReportsEachEditOfTheObjects(string text, string referenceText, string expected)
        {
            using (var session = new ComparerSession())
            {
                var reference = text.Length == 0 ? Body : Body.Replace(text, referenceText);
                var script = ComparerSession.Ui(() => session.Framework.GetService<ICompareManagerService>().Compare(Read(Body), Read(reference), ".fbd"));

                // No entries mean EditType None, and any entry means Update.
                Assert.Equal(expected.Length == 0 ? EditType.None : EditType.Update, script.EditType);
                Assert.Equal(expected, string.Join("; ", script.Entries.Select(e => e.Description + " [" + e.Location.Source + "|" + e.Location.Reference + "]")));
            }
        }

        [Fact]
        public void ConnectionFromAPowerRailIsIdentifiedByTheRailsFirstLink()
        {
            const string Body = "<FBD><leftPowerRail localId=\"1\"><connectionPointOut formalParameter=\"a\"/><connectionPointOut formalParameter=\"b\"/></leftPowerRail>"
                + "<contact localId=\"2\"><connectionPointIn><connection refLocalId=\"1\" formalParameter=\"b\"/></connectionPointIn><variable>S</variable></contact></FBD>";
            using (var session = new ComparerSession())
            {
                var script = ComparerSession.Ui(() => session.Framework.GetService<ICompareManagerService>().Compare(Read(Body), Read(Body.Replace("<connection refLocalId=\"1\" formalParameter=\"b\"/>", string.Empty)), ".fbd"));

                // The wire comes from the rail's second link b, id 4, yet the deleted connection
                // is located at 2#3, where 3 is the rail's first link a.
                Assert.Equal("2#3", script.Entries.Single().Location.Source.ToString());
            }
        }

        [Theory]
        [InlineData(
            "<block localId=\"1\" typeName=\"TON\" instanceName=\"T1\"><position x=\"5\" y=\"6\"/><inputVariables><variable formalParameter=\"IN\" negated=\"true\"/></inputVariables><inOutVariables><variable formalParameter=\"X\"/></inOutVariables><outputVariables><variable formalParameter=\"Q\" edge=\"rising\"/></outputVariables></block>",
            "1 block T1 @5,6 FunctionBlock TON; 2 variable IN Input True None; 3 variable X InOut False None; 4 variable Q Output False Rising")]
        [InlineData(
            "<block localId=\"1\" typeName=\"AND\"><outputVariables><variable formalParameter=\"OUT\"/><variable formalParameter=\"ENO\"/></outputVariables></block><outVariable localId=\"2\"><connectionPointIn><connection refLocalId=\"1\" formalParameter=\"ENO\"/></connectionPointIn><expression>Y</expression></outVariable><vendorData localId=\"7\"/>",
            "1 block AND @0,0 Function AND; 3 variable OUT Output False None; 4 variable ENO Output False None; 2 outVariable Y @0,0; 4->2")]
        [InlineData(
            "<inVariable localId=\"1\"><position x=\"1\" y=\"2\"/><expression> A </expression></inVariable><inOutVariable localId=\"2\"><connectionPointIn><connection refLocalId=\"1\"/></connectionPointIn><expression>B</expression></inOutVariable><block localId=\"3\" typeName=\"NOT\"><inputVariables><variable formalParameter=\"IN\"><connectionPointIn><connection refLocalId=\"2\"/></connectionPointIn></variable></inputVariables></block>",
            "1 inVariable A @1,2; 2 inOutVariable B @0,0; 3 block NOT @0,0 Function NOT; 4 variable IN Input False None; 1->2; 2->4")]
        [InlineData(
            "<comment localId=\"1\"><position x=\"3\" y=\"4\"/><content><xhtml>Says hello</xhtml></content></comment><label localId=\"2\" label=\"L1\"/><jump localId=\"3\" label=\"L1\"/><return localId=\"4\"/>",
            "1 comment Says hello @3,4; 2 label L1 @0,0 [L1]; 3 jump L1 @0,0 [L1]; 4 return  @0,0")]
        [InlineData(
            "<leftPowerRail localId=\"1\"><connectionPointOut formalParameter=\"a\"/><connectionPointOut formalParameter=\"b\"/></leftPowerRail><contact localId=\"2\" negated=\"true\"><connectionPointIn><connection refLocalId=\"1\" formalParameter=\"b\"/></connectionPointIn><variable>S</variable></contact><coil localId=\"3\" storage=\"set\" edge=\"falling\"><connectionPointIn><connection refLocalId=\"2\"/></connectionPointIn><variable>L</variable></coil><rightPowerRail localId=\"4\"><connectionPointIn><connection refLocalId=\"3\"/></connectionPointIn></rightPowerRail>",
            "1 leftPowerRail  @0,0 left; 5 link a; 6 link b; 2 contact S @0,0 Contact True None None; 3 coil L @0,0 Coil False Falling Set; 4 rightPowerRail  @0,0 right; 7 link ; 6->2; 2->3; 3->7")]
        public void ReaderReadsEachElementKind(string elements, string expected)
        {
            var data = Read("<FBD>" + elements + "</FBD>");

            // Connections print as out id->in id after all objects; in the rail case the contact's
            // wire from link b comes from 6, the link it names.
            Assert.Equal(expected, string.Join("; ", data.GraphicObjects.Select(Describe).Concat(data.GraphicConnections.Select(c => c.OutObject.LocalId + "->" + c.InObject.LocalId))));
        }

        private static ComparerSession Compare(string projects)
        {
            var session = new ComparerSession();
            // The reference project is passed first and the new one second; the caller disposes
            // the returned session.
            session.Compare(Path.Combine(projects, "ref/Plant.plcproj"), Path.Combine(projects, "new/Plant2.plcproj"));
            return session;
        }

        private static IGraphicDataAccess Read(string body)
        {
            // Parses the XML string as an FBD body with the IEC graphic factory, outside any
            // session.
            return new IecGraphicDataFactory().Read(XmlReader.Create(new StringReader(body)), "FBD");
        }

        private static string Describe(IGraphicObject obj)
        {
            var o = (GraphicObject)obj;
            var block = obj as IGraphicFunctionBlock;
            var pin = obj as IGraphicParameter;
            var contact = obj as IGraphicContact;
            var rail = obj as IGraphicPowerRail;
            var text = obj.LocalId + " " + o.Kind + " " + o.Text;
            // Pins are tested first. Any other child, such as a rail link, prints only id, kind
            // and text. Top-level objects append their position, whichever block, contact and rail
            // details apply, and a label in brackets.
            return pin != null ? text + " " + pin.IOType + " " + pin.Negated + " " + pin.Edge
                : obj.Parent != null ? text
                : text + " @" + obj.XPosition + "," + obj.YPosition
                    + (block != null ? " " + block.BlockType + " " + block.TypeName : string.Empty)
                    + (contact != null ? " " + contact.ContactType + " " + contact.Negated + " " + contact.Edge + " " + contact.StorageModifier : string.Empty)
                    + (rail != null ? (rail.IsLeft ? " left" : " right") : string.Empty)
                    + (obj.Label != null ? " [" + obj.Label + "]" : string.Empty);
        }

        private static GraphicView Side(ComparerSession session, string title)
        {
            // Single fails unless exactly one .fbd editor has this caption.
            return ComparerSession.Ui(() => (GraphicView)session.UIFramework.Editors.Single(f => f.DocumentType == ".fbd" && f.Caption == title).Control);
        }

        private static IEnumerable<string> Marks(GraphicView view)
        {
            // The keys are copied to a list inside Ui, so the dictionary is read there and not
            // later by the caller.
            return ComparerSession.Ui(() => Field<Dictionary<string, string>>(view, "marks").Keys.ToList());
        }

        private static T Field<T>(object target, string name)
        {
            // With these flags GetField finds private fields declared on the runtime type itself
            // but not those of its base classes; a missing field gives null, and the call then
            // throws.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Presses the mouse on the middle of an object, as the user picks it.
        /// </summary>
        private static void Click(GraphicView view, string objectIdentifier)
        {
            var bounds = view.GetBounds(objectIdentifier);
            // Bounds are in drawing units, so the centre is scaled by the zoom and shifted by the
            // scroll: with X 100, width 40, zoom 2 and scroll 50 the press lands at (100 + 20) * 2
            // - 50 = 190.
            var x = (bounds.X + (bounds.Width / 2)) * view.ZoomFactor - view.ScrollPosition.X;
            var y = (bounds.Y + (bounds.Height / 2)) * view.ZoomFactor - view.ScrollPosition.Y;
            // OnMouseDown is protected on Control, so it is invoked by reflection on the view's
            // first child control with a single left press.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view.Controls[0], new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0) });
        }

        /// <summary>
        /// Selects the entry in the differences window's tree, as the user does.
        /// </summary>
        internal static void Select(ComparerSession session, string description)
        {
            ComparerSession.Ui(() =>
            {
                var tree = ((Control)session.DifferencesWindow).Controls.OfType<TreeView>().Single();
                // The search covers the whole tree depth-first, and First throws when no node has
                // this exact text.
                tree.SelectedNode = Nodes(tree.Nodes).First(n => n.Text == description);
            });
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Each node comes before all its descendants, and they come before its next sibling.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>
        /// The lines of the differences window below an entry, up to its next sibling.
        /// </summary>
        private static IEnumerable<string> Children(ComparerSession session, string description)
        {
            var lines = session.Differences;
            // An absent description gives -1, so the scan starts at the first line; entries end at
            // the first line without a leading space.
            var at = lines.IndexOf(description);
            return lines.Skip(at + 1).TakeWhile(l => l.StartsWith(" ", StringComparison.Ordinal)).ToList();
        }
    }
}
