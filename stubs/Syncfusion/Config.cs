// Stand-in: the language configuration of Syncfusion Essential Edit (Syncfusion.Windows.Forms.Edit,
// a paid licence): formats by name, and literal lexems (words) shown in a format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Syncfusion.Windows.Forms.Edit.Implementation.Config;

namespace Syncfusion.Windows.Forms.Edit.Enums
{
    public enum FormatType
    {
        /// <summary>
        /// The lexem is one word, its begin block.
        /// </summary>
        LiteralBased
    }
}

namespace Syncfusion.Windows.Forms.Edit.Implementation.Config
{
    using Syncfusion.Windows.Forms.Edit.Enums;

    /// <summary>
    /// A named text colour and background colour.
    /// </summary>
    public class ConfigFormat
    {
        public ConfigFormat(string name, Color fontColor, Color backColor)
        {
            this.Name = name;
            this.FontColor = fontColor;
            this.BackColor = backColor;
        }

        public string Name { get; private set; }

        public Color FontColor { get; private set; }

        public Color BackColor { get; private set; }
    }

    /// <summary>
    /// A word of the language shown in the format named FormatName.
    /// </summary>
    public class ConfigLexem
    {
        public ConfigLexem(string beginBlock, string endBlock, FormatType type, bool isComplex)
        {
            this.BeginBlock = beginBlock;
        }

        public string BeginBlock { get; private set; }

        public string FormatName { get; set; }

        /// <summary>
        /// The format of FormatName, found when the language's caches are reset.
        /// </summary>
        public ConfigFormat Format { get; internal set; }
    }

    /// <summary>
    /// The formats and lexems of a language; a change of Lexems takes effect with ResetCaches.
    /// Words match without regard to case.
    /// </summary>
    public class ConfigLanguage
    {
        private readonly Dictionary<string, ConfigLexem> words = new Dictionary<string, ConfigLexem>(StringComparer.OrdinalIgnoreCase);

        public ConfigLanguage()
        {
            this.Lexems = new ArrayList();
            this.Formats = new List<ConfigFormat>();
        }

        public ArrayList Lexems { get; private set; }

        public IList<ConfigFormat> Formats { get; private set; }

        /// <summary>
        /// Resolves each lexem's format; of two lexems of one word, the later one counts.
        /// </summary>
        public void ResetCaches()
        {
            this.words.Clear();
            foreach (ConfigLexem lexem in this.Lexems)
            {
                lexem.Format = ((List<ConfigFormat>)this.Formats).Find(format => format.Name == lexem.FormatName);
                this.words[lexem.BeginBlock] = lexem;
            }
        }

        internal ConfigLexem Find(string word)
        {
            ConfigLexem lexem;
            return this.words.TryGetValue(word, out lexem) ? lexem : null;
        }
    }
}

namespace Syncfusion.Windows.Forms.Edit.Interfaces
{
    /// <summary>
    /// A word of a line that is a lexem of the language.
    /// </summary>
    public interface ILexem
    {
        ConfigLexem Config { get; }

        int Length { get; }
    }

    public interface ILexemLine
    {
        /// <summary>
        /// The lexem the 1-based column lies in, or null.
        /// </summary>
        ILexem FindLexemByColumn(int column);
    }
}
