namespace ProjectComparerTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0" +
        ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <" +
            "string>AND</string>\r\n  <string>NOT</string>\r\n  <string>OR</string>\r\n  <string>XO" +
            "R</string>\r\n  <string>GT</string>\r\n  <string>GE</string>\r\n  <string>EQ</string>" +
            "\r\n  <string>LT</string>\r\n  <string>LE</string>\r\n  <string>NE</string>\r\n  <strin" +
            "g>ADD</string>\r\n  <string>ADD_NO</string>\r\n  <string>SUB</string>\r\n  <string>SUB" +
            "_NO</string>\r\n  <string>MUL</string>\r\n  <string>DIV</string>\r\n  <string>ACTF</st" +
            "ring>\r\n  <string>SEL</string>\r\n  <string>TON</string>\r\n  <string>TOF</string>\r\n" +
            "  <string>CTU</string>\r\n  <string>CTD</string>\r\n  <string>CTUD</string>\r\n  <strin" +
            "g>R_TRIG</string>\r\n  <string>F_TRIG</string>\r\n  <string>TP</string>\r\n  <string>SR" +
            "</string>\r\n  <string>RS</string>\r\n  <string>PULSE_GEN</string>\r\n  <string>BIT_TES" +
            "T</string>\r\n  <string>GET_MSB</string>\r\n  <string>GET_LSB</string>\r\n  <string>SET" +
            "_MSB</string>\r\n  <string>SET_LSB</string>\r\n  <string>SWAP</string>\r\n  <string>I_BI" +
            "T_IN_BYTE</string>\r\n  <string>I_BIT_IN_WORD</string>\r\n  <string>I_BIT_IN_DWORD</st" +
            "ring>\r\n  <string>S_BIT_IN_BYTE</string>\r\n  <string>S_BIT_IN_WORD</string>\r\n  <str" +
            "ing>S_BIT_IN_DWORD</string>\r\n  <string>R_BIT_IN_BYTE</string>\r\n  <string>R_BIT_IN_W" +
            "ORD</string>\r\n  <string>R_BIT_IN_DWORD</string>\r\n  <string>BITS_TO_BYTE</string>\r" +
            "\n  <string>BYTE_TO_BITS</string>\r\n  <string>BITS_TO_WORD</string>\r\n  <string>WORD_" +
            "TO_BITS</string>\r\n  <string>BYTES_TO_WORD</string>\r\n  <string>WORD_TO_BYTES</string" +
            ">\r\n  <string>DWORD_TO_WORDS</string>\r\n  <string>WORDS_TO_DWORD</string>\r\n  <string" +
            ">INT_TO_WORD</string>\r\n  <string>WORD_TO_INT</string>\r\n  <string>SHL_WORD</string>" +
            "\r\n  <string>SHR_WORD</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection STANDARD_FBs {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["STANDARD_FBs"]));
            }
        }
    }
}
