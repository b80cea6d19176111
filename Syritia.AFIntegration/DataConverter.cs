/*
 * Reads an XML file, copies its first FBD element into a new document and rewrites the geometry
 * attributes of that copy so every layout coordinate and size is doubled, then returns the XML
 * declaration followed by the serialized document. ConvertFbdData runs the transform methods one
 * after another on the same document, and each one changes attribute values in place. Every
 * transform picks its own element kinds: blocks, variables, power rails, contacts and coils,
 * jumps, labels and returns, and comments. Blocks get extra connector placement, and contacts and
 * coils get a fixed height and a y offset. All numbers are parsed and written with the invariant
 * culture.
 */
namespace Syritia.AFIntegration
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    using global::Syritia.ST.CommonServices;

    #region DataConverter (class)

    /// <summary>
    /// The <see cref="DataConverter"/> class is used for converting graphic data (FBD, etc.) 
    /// to the ST v1 format, which is needed for old plc runtimes.
    /// </summary>
    internal class DataConverter : IGraphicDataConverter
    {
        #region fields and constants

        /// <summary>
        /// Factor for every x coordinate and width that gets scaled, so x="15" becomes "30";
        /// SCALING_Y does the same for y coordinates and heights.
        /// </summary>
        private const int SCALING_X = 2;
        private const int SCALING_Y = 2;
        /// <summary>
        /// Used only for contacts and coils: subtracted from their own position y and added to
        /// their relPosition y after scaling.
        /// </summary>
        private const int CORRECTION_FACTOR = 2;
        /// <summary>
        /// Written as-is into the height attribute of every contact and coil, replacing the old
        /// value instead of scaling it.
        /// </summary>
        private const string CONTACT_COIL_HEIGHT = "8";

        #endregion

        #region public methods

        /// <summary>
        /// Converts a ST v2 FBD sheet to a ST v1 FBD sheet.
        /// </summary>
        /// <param name="sourceFileName">File name of the st v2 sheet.</param>
        /// <returns>The string representation of the st v1 sheet.</returns>
        public string ConvertFbdData(string sourceFileName)
        {
            // Stays empty when the file does not exist, so callers get an empty string rather than
            // an exception in that case.
            string fbdDataString = string.Empty;

            // Only a null or empty name throws; a name that points to no file falls through to the
            // empty result.
            if (string.IsNullOrEmpty(sourceFileName))
            {
                throw new ArgumentException("File name has not been initialized!", "sourceFileName");
            }

            if (File.Exists(sourceFileName))
            {
                XDocument originalDocument;
                // DTDs are parsed but no resolver is set, so external entities are not fetched;
                // text nodes that hold only whitespace are dropped while loading.
                XmlReaderSettings readerSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Parse,
                    XmlResolver = null,
                    IgnoreWhitespace = true
                };
                // The reader is disposed as soon as the whole file has been loaded into memory;
                // nothing below reads the file again.
                using (XmlReader reader = XmlReader.Create(sourceFileName, readerSettings))
                {
                    originalDocument = XDocument.Load(reader);
                }

                // The declaration is stored on the new document, but XDocument.ToString leaves it
                // out, which is why it is prepended again when the result is built.
                XDocument document = new XDocument(new XDeclaration("1.0", "utf-16", "yes"));

                // Searches every depth for an element named FBD with no namespace and takes the
                // first one in document order; an FBD element in a namespace does not match.
                XElement fbdElement = originalDocument.Descendants().FirstOrDefault(d => d.Name == "FBD");
                if (fbdElement != null)
                {
                    // The element still belongs to originalDocument, so LINQ to XML attaches a
                    // copy and the copy becomes the root of the new document.
                    document.Add(fbdElement);

                    // Each transform scans the whole new document and edits attributes in place; a
                    // bad number in any of them throws and stops the conversion with no result
                    // returned.
                    TransformBlocks(document);
                    TransformInAndOutVariables(document);
                    TransformPowerRails(document);
                    TransformContactsAndCoils(document);
                    TransformJumpLabelReturn(document);
                    TransformComments(document);
                }

                // Without an FBD element the document stays empty and only the declaration text is
                // returned.
                fbdDataString = document.Declaration + document.ToString();
            }

            return fbdDataString;
        }

        #region JumpLabelReturn

        /// <summary>
        /// Doubles the width and height of jump, label and return elements, and the x and y of any
        /// position or relPosition nested under them.
        /// </summary>
        private static void TransformJumpLabelReturn(XDocument document)
        {
            IEnumerable<XElement> allElements = document.Descendants().Where(d => d.Name == "jump" || d.Name == "label" || d.Name == "return");
            // Count() runs the deferred query once; when nothing matches the method returns
            // without touching the document.
            if (allElements.Count() > 0)
            {
                IFormatProvider format = CultureInfo.InvariantCulture;

                // Correct the width/height.
                var widthAttributes = allElements.Attributes("width").ToList();
                // Each attribute list is materialized before values are changed. int.Parse accepts
                // only whole numbers, so "40" becomes "80" but "12.5" throws a FormatException.
                widthAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var heightAttributes = allElements.Attributes("height").ToList();
                heightAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the position (x & y)
                var positionElements = allElements.Descendants().Where(d => d.Name == "position");
                var positionXattributes = positionElements.Attributes("x").ToList();
                positionXattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var positionYattributes = positionElements.Attributes("y").ToList();
                positionYattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the relPosition (x & y)
                var relPositionElements = allElements.Descendants().Where(d => d.Name == "relPosition");
                var relPositionXAttributes = relPositionElements.SelectMany(e => e.Attributes("x")).ToList();
                relPositionXAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var relPositionYAttributes = relPositionElements.SelectMany(e => e.Attributes("y")).ToList();
                relPositionYAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));
            }
        }

        #endregion

        #region TransformBlocks

        /// <summary>
        /// Scales block sizes and positions, then places connectors. Input connectors move to x 0
        /// with y doubled. Output connectors move to x equal to the already doubled block width,
        /// again with y doubled.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static void TransformBlocks(XDocument document)
        {
            // The query is lazy and is evaluated again by every later use of allBlocks, including
            // the foreach below.
            IEnumerable<XElement> allBlocks = document.Descendants().Where(d => d.Name == "block");
            if (allBlocks.Count() > 0)
            {
                IFormatProvider format = CultureInfo.InvariantCulture;

                // Correct the block width/height.
                var widthAttributes = allBlocks.SelectMany(d => d.Attributes("width")).ToList();
                // This runs before the loop, so the width read later for output connectors is
                // already the scaled value.
                widthAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var heightAttributes = allBlocks.SelectMany(d => d.Attributes("height")).ToList();
                heightAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the position (x & y)
                var positionElements = allBlocks.Descendants().Where(d => d.Name == "position");
                var positionXattributes = positionElements.Attributes("x").ToList();
                positionXattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var positionYattributes = positionElements.Attributes("y").ToList();
                positionYattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the relPosition of inConnectors and outConnectors
                foreach (XElement block in allBlocks)
                {
                    // correct relPosition of inConnectors x/y
                    var relativeInPositions = block.Descendants().Where(d => d.Name == "connectionPointIn").Elements("relPosition");
                    var relPositionXAttribute = relativeInPositions.Attributes("x").ToList();
                    // Input connector x is set to 0 whatever its old value was, pinning it to the
                    // block's left edge.
                    relPositionXAttribute.ForEach(a => a.Value = "0");
                    var relPositionYAttributes = relativeInPositions.Attributes("y").ToList();
                    relPositionYAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                    // Reads the width after it was doubled at the top of the method: a width of 30
                    // becomes 60, and every output connector x becomes "60".
                    XAttribute widthAttribute = block.Attributes().FirstOrDefault(a => a.Name == "width");
                    // A block with no width attribute keeps its output connector x and y
                    // unchanged, because the y scaling is also inside this branch.
                    if (widthAttribute != null)
                    {
                        // correct relPosition of outConnectors x
                        var relativeOutPositions = block.Descendants().Where(d => d.Name == "connectionPointOut").Elements("relPosition");
                        var relativeOutPositionXAttributes = relativeOutPositions.Attributes("x")
                                                                                 .ToList();
                        // The width string is copied verbatim, so output connector x equals the
                        // scaled width exactly.
                        relativeOutPositionXAttributes.ForEach(a => a.Value = widthAttribute.Value);

                        // correct relPosition of outConnectors y
                        var relativeOutPositionYAttributes = relativeOutPositions.Attributes("y")
                                                                                 .ToList();
                        // Output connector y is only doubled; x was replaced above rather than
                        // scaled.
                        relativeOutPositionYAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));
                    }
                }
            }
        }

        #endregion

        #region TransformInAndOutVariables

        /// <summary>
        /// Doubles the size of inVariable, outVariable and inoutVariable elements, and the x and y
        /// of every position and relPosition nested under them.
        /// </summary>
        private static void TransformInAndOutVariables(XDocument document)
        {
            // All three variable kinds are gathered in one query and get identical treatment.
            IEnumerable<XElement> allVariables = document.Descendants().Where(d => d.Name == "inVariable" || d.Name == "outVariable" || d.Name == "inoutVariable");
            if (allVariables.Count() > 0)
            { 
                IFormatProvider format = CultureInfo.InvariantCulture;

                // Correct the variable width/height.
                var widthAttributes = allVariables.Attributes("width").ToList();
                // Elements without a width or height attribute simply add nothing to these lists.
                widthAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var heightAttributes = allVariables.Attributes("height").ToList();
                heightAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the position (x & y)
                var positionElements = allVariables.Descendants().Where(d => d.Name == "position");
                var positionXattributes = positionElements.Attributes("x").ToList();
                positionXattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var positionYattributes = positionElements.Attributes("y").ToList();
                positionYattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the relPosition (x & y)
                var relPositionElements = allVariables.Descendants().Where(d => d.Name == "relPosition");
                var relPositionXAttributes = relPositionElements.SelectMany(e => e.Attributes("x")).ToList();
                relPositionXAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var relPositionYAttributes = relPositionElements.SelectMany(e => e.Attributes("y")).ToList();
                relPositionYAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));
            }
        }

        #endregion

        #region TransformPowerRails

        /// <summary>
        /// Applies the same doubling to left and right power rails: their size, their nested
        /// positions and their connector relPositions.
        /// </summary>
        private static void TransformPowerRails(XDocument document)
        {
            IEnumerable<XElement> allRails = document.Descendants().Where(d => d.Name == "leftPowerRail" || d.Name == "rightPowerRail");
            if (allRails.Count() > 0)
            { 
                IFormatProvider format = CultureInfo.InvariantCulture;

                // Correct the power rail width/height.
                var widthAttributes = allRails.Attributes("width").ToList();
                // Rail width and height are both doubled, just like the other element kinds.
                widthAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var heightAttributes = allRails.Attributes("height").ToList();
                heightAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the position (x & y)
                var positionElements = allRails.Descendants().Where(d => d.Name == "position");
                var positionXattributes = positionElements.Attributes("x").ToList();
                positionXattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var positionYattributes = positionElements.Attributes("y").ToList();
                positionYattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the relPosition (x & y)
                var relPositionElements = allRails.Descendants().Where(d => d.Name == "relPosition");
                var relPositionXAttributes = relPositionElements.SelectMany(e => e.Attributes("x")).ToList();
                // Rail connector offsets are doubled in both axes with no extra correction, unlike
                // contacts and coils.
                relPositionXAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var relPositionYAttributes = relPositionElements.SelectMany(e => e.Attributes("y")).ToList();
                relPositionYAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));
            }
        }

        #endregion

        #region TransformContactsAndCoils

        /// <summary>
        /// Doubles contact and coil widths and x values, fixes their height to CONTACT_COIL_HEIGHT,
        /// and applies CORRECTION_FACTOR to their own position y and their relPosition y.
        /// </summary>
        private static void TransformContactsAndCoils(XDocument document)
        {
            IEnumerable<XElement> allContactsOrCoils = document.Descendants().Where(d => d.Name == "contact" || d.Name == "coil");
            if (allContactsOrCoils.Count() > 0)
            { 
                IFormatProvider format = CultureInfo.InvariantCulture;

                // Correct width of the contacts & coils.
                var widthAttributes = allContactsOrCoils.Attributes("width").ToList();
                widthAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));

                // Correct height of the contacts & coils.
                var heightAttributes = allContactsOrCoils.Attributes("height").ToList();
                // Every existing height is overwritten with "8"; elements with no height attribute
                // do not get one.
                heightAttributes.ForEach(a => a.Value = CONTACT_COIL_HEIGHT);

                // Correct the x position
                var positionElements = allContactsOrCoils.Elements("position");
                var positionXattributes = positionElements.Attributes("x").ToList();
                positionXattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));

                // Correct the y position
                var positionYattributes = positionElements.Attributes("y").ToList();
                // Own position y is doubled and then lowered by 2: y="20" becomes "38".
                positionYattributes.ForEach(a => a.Value = ((int.Parse(a.Value, format) * SCALING_Y) - CORRECTION_FACTOR).ToString(format));        // this is the correction

                // Correct the x and y connection position
                var connectionPositionElements = allContactsOrCoils.Descendants().Where(d => d.Name == "connection").Elements("position");
                var connectionPositionXattributes = connectionPositionElements.Attributes("x").ToList();
                connectionPositionXattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var connectionPositionYattributes = connectionPositionElements.Attributes("y").ToList();
                // This keeps connection y values on the plain doubled scale while the element
                // itself carries the offset.
                connectionPositionYattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the relPosition (x & y)
                var relPositionElements = allContactsOrCoils.Descendants().Where(d => d.Name == "relPosition");
                var relPositionXAttributes = relPositionElements.SelectMany(e => e.Attributes("x")).ToList();
                relPositionXAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var relPositionYAttributes = relPositionElements.SelectMany(e => e.Attributes("y")).ToList();
                // relPosition y is doubled and then raised by 2: y="3" becomes "8", the opposite
                // shift of the position y above.
                relPositionYAttributes.ForEach(a => a.Value = ((int.Parse(a.Value, format) * SCALING_Y) + CORRECTION_FACTOR).ToString(format));        // this is our correction
            }
        }

        #endregion

        #region TransformComments

        /// <summary>
        /// Doubles comment width and height and the x and y of nested position elements; comments
        /// get no relPosition handling.
        /// </summary>
        private static void TransformComments(XDocument document)
        {
            IEnumerable<XElement> allComments = document.Descendants().Where(d => d.Name == "comment");
            if (allComments.Count() > 0)
            {
                IFormatProvider format = CultureInfo.InvariantCulture;

                // Correct the comment width/height.
                var widthAttributes = allComments.SelectMany(d => d.Attributes("width")).ToList();
                // Any comment element anywhere in the FBD is included, and each one must hold an
                // integer width and height.
                widthAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var heightAttributes = allComments.SelectMany(d => d.Attributes("height")).ToList();
                heightAttributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));

                // Correct the position (x & y)
                var positionElements = allComments.Descendants().Where(d => d.Name == "position");
                var positionXattributes = positionElements.Attributes("x").ToList();
                positionXattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_X).ToString(format));
                var positionYattributes = positionElements.Attributes("y").ToList();
                // Positions are doubled in both axes with no correction, the same as blocks and
                // variables.
                positionYattributes.ForEach(a => a.Value = (int.Parse(a.Value, format) * SCALING_Y).ToString(format));
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
