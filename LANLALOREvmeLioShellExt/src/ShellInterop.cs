/*
 * Managed declarations of the Win32 and COM types, flags and interfaces that ShellExt uses to
 * receive the selected files from the shell, fill the context menu and run commands. Field layouts
 * and values mirror the native definitions. The interfaces are called by slot order, so their
 * members must not be reordered.
 */
using System;
using System.Runtime.InteropServices;

namespace LANLALOR.EvmeLio.ShellExt
{
    /// <summary>
    /// メニューハンドル
    /// </summary>
    public struct HMenu
    {
        /// <summary>
        /// Wrapping the handle in a struct lets it be passed to InsertMenu and QueryContextMenu as
        /// a pointer-sized value.
        /// </summary>
        public IntPtr handle;

        public HMenu(IntPtr x)
        {
            handle = x;
        }
    }

    /// <summary>
    /// クリップボード形式
    /// </summary>
    public enum CLIPFORMAT : uint
    {
        CF_TEXT = 1,
        CF_BITMAP = 2,
        CF_METAFILEPICT = 3,
        CF_SYLK = 4,
        CF_DIF = 5,
        CF_TIFF = 6,
        CF_OEMTEXT = 7,
        CF_DIB = 8,
        CF_PALETTE = 9,
        CF_PENDATA = 10,
        CF_RIFF = 11,
        CF_WAVE = 12,
        CF_UNICODETEXT = 13,
        CF_ENHMETAFILE = 14,
        /// <summary>
        /// Initialize requests this format to get the list of selected file paths.
        /// </summary>
        CF_HDROP = 15,
        CF_LOCALE = 16,
        CF_MAX = 17,
        CF_OWNERDISPLAY = 0x0080,
        CF_DSPTEXT = 0x0081,
        CF_DSPBITMAP = 0x0082,
        CF_DSPMETAFILEPICT = 0x0083,
        CF_DSPENHMETAFILE = 0x008E,
        CF_PRIVATEFIRST = 0x0200,
        CF_PRIVATELAST = 0x02FF,
        CF_GDIOBJFIRST = 0x0300,
        CF_GDIOBJLAST = 0x03FF
    }

    /// <summary>
    /// QueryContextMenuのフラグ
    /// </summary>
    [Flags]
    public enum CMF : uint
    {
        CMF_NORMAL = 0x00000000,
        /// <summary>
        /// QueryContextMenu adds no items when DEFAULTONLY, VERBSONLY or NOVERBS is set, unless
        /// EXPLORE is also set.
        /// </summary>
        CMF_DEFAULTONLY = 0x00000001,
        CMF_VERBSONLY = 0x00000002,
        CMF_EXPLORE = 0x00000004,
        CMF_NOVERBS = 0x00000008,
        CMF_CANRENAME = 0x00000010,
        CMF_NODEFAULT = 0x00000020,
        CMF_INCLUDESTATIC = 0x00000040,
        CMF_RESERVED = 0xffff0000
    }

    /// <summary>
    /// 表示形式
    /// </summary>
    [Flags]
    public enum DVASPECT : uint
    {
        /// <summary>
        /// Initialize requests DVASPECT_CONTENT, which is the data itself rather than an icon or
        /// thumbnail.
        /// </summary>
        DVASPECT_CONTENT = 1,
        DVASPECT_THUMBNAIL = 2,
        DVASPECT_ICON = 4,
        DVASPECT_DOCPRINT = 8
    }

    /// <summary>
    /// データ形式
    /// </summary>
    public struct FORMATETC
    {
        public CLIPFORMAT cfFormat;
        /// <summary>
        /// Zero means no target device; Initialize sets lindex to -1 to request all of the data.
        /// </summary>
        public uint ptd;
        public DVASPECT dwAspect;
        public int lindex;
        public TYMED tymed;
    }

    /// <summary>
    /// GetCommandStringのフラグ
    /// </summary>
    [Flags]
    public enum GCS : uint
    {
        /// <summary>
        /// The A values request ANSI text and the W values, which carry the UNICODE bit 4, request
        /// UTF-16. HELPTEXT, VERB and VALIDATE are aliases for the ANSI forms, and GetCommandString
        /// answers only HELPTEXT.
        /// </summary>
        VERBA = 0x00000000,
        HELPTEXTA = 0x00000001,
        VALIDATEA = 0x00000002,
        VERBW = 0x00000004,
        HELPTEXTW = 0x00000005,
        VALIDATEW = 0x00000006,
        UNICODE = 0x00000004,
        VERB = VERBA,
        HELPTEXT = HELPTEXTA,
        VALIDATE = VALIDATEA
    }

    /// <summary>
    /// IContextMenuインターフェイス
    /// </summary>
    [ComImport,
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        Guid("000214e4-0000-0000-c000-000000000046")]
    public interface IContextMenu
    {
        /// <summary>
        /// These methods are called by slot in InterfaceIsIUnknown order, so their order must match
        /// the native vtable.
        /// </summary>
        [PreserveSig]
        int QueryContextMenu(HMenu hmenu, int iMenu, int idCmdFirst, int idCmdLast, CMF uFlags);

        [PreserveSig]
        int InvokeCommand(IntPtr pici);

        [PreserveSig]
        int GetCommandString(int idcmd, uint uflags, int reserved, IntPtr commandstring, int cch);
    }

    /// <summary>
    /// IDataObjectインターフェイス
    /// </summary>
    [ComImport,
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        Guid("0000010e-0000-0000-C000-000000000046")]
    public interface IDataObject
    {
        /// <summary>
        /// This code calls only GetData; the other members keep the remaining vtable slots in
        /// native order.
        /// </summary>
        [PreserveSig]
        int GetData(ref FORMATETC format, ref STGMEDIUM medium);

        [PreserveSig]
        void GetDataHere(int format, ref STGMEDIUM medium);

        [PreserveSig]
        int QueryGetData(int format);

        [PreserveSig]
        int GetCanonicalFormatEtc(int formatIn, ref int formatOut);

        [PreserveSig]
        int SetData(int format, int medium, int release);

        [PreserveSig]
        int EnumFormatEtc(uint direction, ref object enumFormat);

        [PreserveSig]
        int DAdvise(int format, uint advf, object adviseSink, ref uint connection);

        [PreserveSig]
        int DUnadvise(uint connection);

        [PreserveSig]
        int EnumDAdvise(ref object enumAdvise);
    }

    /// <summary>
    /// コマンド実行情報
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct INVOKECOMMANDINFO
    {
        public int cbSize;
        public uint fMask;
        public uint wnd;
        /// <summary>
        /// Holds either a pointer to a verb string or a command offset; ShellExt reads only its low
        /// word and treats it as the offset.
        /// </summary>
        public uint verb;
        /// <summary>
        /// Although the struct is declared CharSet.Unicode, LPStr makes these fields marshal as
        /// ANSI strings.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string parameters;
        [MarshalAs(UnmanagedType.LPStr)]
        public string directory;
        public int Show;
        public uint HotKey;
        public uint hIcon;
    }

    /// <summary>
    /// IShellExtInitインターフェイス
    /// </summary>
    [ComImport,
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        Guid("000214e8-0000-0000-c000-000000000046")]
    public interface IShellExtInit
    {
        /// <summary>
        /// The shell calls this before building the menu. ShellExt reads only lpdobj and does not
        /// use hKeyProgID.
        /// </summary>
        [PreserveSig]
        int Initialize(IntPtr pidlFolder, IDataObject lpdobj, uint hKeyProgID);
    }

    /// <summary>
    /// メニューフラグ
    /// </summary>
    [Flags]
    public enum MenuFlags : int
    {
        MF_STRING = 0x0000,
        /// <summary>
        /// MF_BYPOSITION makes InsertMenu treat the position as a zero-based index. It is the only
        /// flag ShellExt passes, and since MF_STRING is 0, each item is a text string.
        /// </summary>
        MF_BYPOSITION = 0x0400,
        MF_SEPARATOR = 0x0800,
        MF_REMOVE = 0x1000
    }

    /// <summary>
    /// ストレージ媒体
    /// </summary>
    public struct STGMEDIUM
    {
        public uint tymed;
        /// <summary>
        /// Initialize reads the HGLOBAL from this field, then passes the whole struct to
        /// ReleaseStgMedium.
        /// </summary>
        public IntPtr hGlobal;
        public uint pUnkForRelease;
    }

    /// <summary>
    /// 媒体の種類
    /// </summary>
    public enum TYMED : uint
    {
        /// <summary>
        /// This is the medium Initialize requests.
        /// </summary>
        TYMED_HGLOBAL = 1,
        TYMED_FILE = 2,
        TYMED_ISTREAM = 4,
        TYMED_ISTORAGE = 8,
        TYMED_GDI = 16,
        TYMED_MFPICT = 32,
        TYMED_ENHMF = 64,
        TYMED_NULL = 0
    }
}
