/*
 * Reads the description of a function or function block dragged into the editor from the raw drag
 * data. The constructor uses reflection to get the private innerData field of the data object and
 * asks it for the VarFBDragAndDrop format as a MemoryStream. From that stream it reads two flags,
 * three fixed-width ASCII names and a CRC, then calls ReadPtFile. When any step finds nothing, the
 * fields keep their defaults: null names, kind Undefined and an empty input list. The format name
 * constants are also used by the editor's drag handlers to accept or refuse drags.
 */
#define CODE_ANALYSIS

using Syritia.AFIntegration;
using Syritia.UIFramework;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

/////////////////////////////////////////////////////////////////////////////

internal partial class StDropData : IDisposable
{
    private bool keyword;
    private bool firmware;
    private string pouName;
    private string fileName;
    private string groupName;
    private PouType pouKind;
    private uint crc;
    private IList<KeyValuePair<string, string>> inputParameter;

    /////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public bool Keyword
    {
        // MarshalAs U1 makes the bool cross to native callers as a single byte.
        [return: MarshalAs(UnmanagedType.U1)]
        get { return keyword; }
    }

    /////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public bool Firmware
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return firmware; }
    }

    /////////////////////////////////////////////////////////////////////////

    public string PouName
    {
        get { return pouName; }
    }

    /////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public string FileName
    {
        get { return fileName; }
    }

    /////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public string GroupName
    {
        get { return groupName; }
    }

    /////////////////////////////////////////////////////////////////////////

    public PouType PouKind
    {
        get { return pouKind; }
    }

    /////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public uint Crc
    {
        get { return crc; }
    }

    /////////////////////////////////////////////////////////////////////////

    public IList<KeyValuePair<string, string>> InputParameter
    {
        get { return inputParameter; }
    }

    /////////////////////////////////////////////////////////////////////////

    public StDropData(IDataObject dataObject)
    {
        // Defaults that stay in place when the data object or the format is missing; the empty
        // list lets callers check Count without a null test.
        pouName = null;
        fileName = null;
        groupName = null;
        pouKind = PouType.Undefined;
        inputParameter = new List<KeyValuePair<string, string>>();

        if (dataObject != null)
        {
            Type type = dataObject.GetType();

            if (type != null)
            {
                // The lookup takes only a non-public instance field named innerData; if the
                // object's type has no such field, nothing is read.
                FieldInfo fieldInfo = type.GetField("innerData", BindingFlags.NonPublic | BindingFlags.Instance);

                if (fieldInfo != null)
                {
                    IDataObject innerData = (IDataObject)fieldInfo.GetValue(dataObject);

                    if (innerData != null)
                    {
                        // The second argument allows the data to be converted when it is stored in
                        // another format.
                        MemoryStream memory = (MemoryStream)innerData.GetData(DRAG_DROP_TYPE_FB, true);

                        if (memory != null)
                        {
                            // The layout read here is 786 bytes: two one-byte bools, three
                            // 260-byte ASCII fields and a four-byte little-endian CRC.
                            BinaryReader reader = new BinaryReader(memory);
                            keyword = reader.ReadBoolean();
                            firmware = reader.ReadBoolean();

                            ASCIIEncoding encoding = new ASCIIEncoding();

                            pouName = encoding.GetString(reader.ReadBytes(260));
                            // Cuts at the first NUL; if all 260 bytes are non-NUL, IndexOf returns
                            // -1 and Remove throws ArgumentOutOfRangeException.
                            pouName = pouName.Remove(pouName.IndexOf('\0'));

                            fileName = encoding.GetString(reader.ReadBytes(260));
                            fileName = fileName.Remove(fileName.IndexOf('\0'));

                            groupName = encoding.GetString(reader.ReadBytes(260));
                            groupName = groupName.Remove(groupName.IndexOf('\0'));

                            crc = reader.ReadUInt32();

                            // pouKind and inputParameter keep their defaults unless ReadPtFile
                            // sets them.
                            ReadPtFile();
                        }
                    }
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Clipboard format names: the first holds the data read by the constructor, and the editor
    /// refuses any drag that carries either of the other two.
    /// </summary>
    public static string DRAG_DROP_TYPE_FB = "VarFBDragAndDrop";
    public static string BUSNAV_ADDRESS_TYPE = "BusNavAddress";
    public static string BUSNAV_ADDRESS_TYPE_2 = "BusNavAddressVersion2";
}
