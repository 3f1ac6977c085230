// Does Explorer's part for the EvmeLio shell extension, and no more: hands ShellExt the files as a
// CF_HDROP data object (a DROPFILES block), hands it a popup menu to fill, prints the items that it
// inserted, and invokes the chosen verb if the menu holds it, which starts EvmeLio.exe from the
// install path that registration wrote.
//
//   mono ExplorerHost.exe play|add|codec file...
using System;
using System.Runtime.InteropServices;
using System.Text;
using LANLALOR.EvmeLio.ShellExt;

namespace LANLALOR.Examples
{
    public static class Program
    {
        private const int DROPFILES_SIZE = 20;
        private const int ID_CMD_FIRST = 1;
        private const uint MF_BYPOSITION = 0x400;

        [DllImport("user32.dll")]
        private static extern IntPtr CreatePopupMenu();

        [DllImport("user32.dll")]
        private static extern bool DestroyMenu(IntPtr hMenu);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hMenu);

        [DllImport("user32.dll")]
        private static extern uint GetMenuItemID(IntPtr hMenu, int nPos);

        [DllImport("user32.dll")]
        private static extern int GetMenuString(IntPtr hMenu, uint uIDItem, StringBuilder lpString, int nMaxCount, uint uFlag);

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: ExplorerHost.exe play|add|codec file...");
                return 2;
            }
            string[] files = new string[args.Length - 1];
            Array.Copy(args, 1, files, 0, files.Length);

            ShellExt ext = new ShellExt();
            if (ext.Initialize(IntPtr.Zero, new DropData(files), 0) != ShellExt.S_OK)
            {
                Console.WriteLine("Initialize failed");
                return 1;
            }
            string[] items = ContextMenu(ext);
            foreach (string item in items)
            {
                Console.WriteLine(item);
            }

            // the verbs' items stand in this order, with the command ids from ID_CMD_FIRST on
            int verb = Array.IndexOf(new[] { "play", "add", "codec" }, args[0]);
            if (verb < 0 || verb >= items.Length)
            {
                Console.WriteLine(args[0] + " is not in the menu for these files");
                return 1;
            }
            INVOKECOMMANDINFO ici = new INVOKECOMMANDINFO();
            ici.cbSize = Marshal.SizeOf(typeof(INVOKECOMMANDINFO));
            ici.verb = (uint)verb;
            IntPtr pici = Marshal.AllocHGlobal(ici.cbSize);
            Marshal.StructureToPtr(ici, pici, false);
            int result = ext.InvokeCommand(pici);
            Marshal.FreeHGlobal(pici);
            Console.WriteLine(result == ShellExt.S_OK ? "started EvmeLio with " + args[0] : "InvokeCommand failed");
            return result == ShellExt.S_OK ? 0 : 1;
        }

        /// <summary>
        /// The items that the extension puts into a new popup menu, as "command id: text", as
        /// Explorer shows them.
        /// </summary>
        public static string[] ContextMenu(ShellExt ext)
        {
            IntPtr menu = CreatePopupMenu();
            try
            {
                ext.QueryContextMenu(new HMenu(menu), 0, ID_CMD_FIRST, 0x7FFF, CMF.CMF_NORMAL);
                string[] items = new string[GetMenuItemCount(menu)];
                StringBuilder text = new StringBuilder(256);
                for (int position = 0; position < items.Length; position++)
                {
                    GetMenuString(menu, (uint)position, text, text.Capacity, MF_BYPOSITION);
                    items[position] = GetMenuItemID(menu, position) + ": " + text;
                }
                return items;
            }
            finally
            {
                DestroyMenu(menu);
            }
        }

        /// <summary>A data object holding file names as CF_HDROP: a DROPFILES block with UTF-16 names.</summary>
        public class DropData : IDataObject
        {
            private readonly string[] _files;

            public DropData(string[] files)
            {
                _files = files;
            }

            public int GetData(ref FORMATETC format, ref STGMEDIUM medium)
            {
                if (format.cfFormat != CLIPFORMAT.CF_HDROP)
                {
                    return unchecked((int)0x80040064); // DV_E_FORMATETC
                }
                byte[] names = Encoding.Unicode.GetBytes(string.Join("\0", _files) + "\0\0");
                IntPtr block = Marshal.AllocHGlobal(DROPFILES_SIZE + names.Length);
                Marshal.WriteInt32(block, 0, DROPFILES_SIZE);   // pFiles
                Marshal.WriteInt64(block, 4, 0);                // pt
                Marshal.WriteInt32(block, 12, 0);               // fNC
                Marshal.WriteInt32(block, 16, 1);               // fWide
                Marshal.Copy(names, 0, block + DROPFILES_SIZE, names.Length);
                medium.tymed = (uint)TYMED.TYMED_HGLOBAL;
                medium.hGlobal = block;
                medium.pUnkForRelease = 0;
                return 0;
            }

            public void GetDataHere(int format, ref STGMEDIUM medium) { }
            public int QueryGetData(int format) { return 0; }
            public int GetCanonicalFormatEtc(int formatIn, ref int formatOut) { return 0; }
            public int SetData(int format, int medium, int release) { return 0; }
            public int EnumFormatEtc(uint direction, ref object enumFormat) { return 0; }
            public int DAdvise(int format, uint advf, object adviseSink, ref uint connection) { return 0; }
            public int DUnadvise(uint connection) { return 0; }
            public int EnumDAdvise(ref object enumAdvise) { return 0; }
        }
    }
}
