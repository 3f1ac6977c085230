/*
 * Writes a gacutil.exe that is embedded as a manifest resource in this assembly into the directory
 * of the running runtime, and returns the written path. The copy goes byte by byte from the
 * resource stream to a file opened with FileMode.Create, so an existing file of that name is
 * overwritten. Both streams are closed whether or not the copy succeeds, and any failure is passed
 * on to the caller.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

namespace LANLALOR.EvmeLio.ShellExt
{
    /// <summary>
    /// gacutil.exeの操作を行うクラス
    /// </summary>
    public class GacUtilHelper
    {
        /// <summary>gacutil.exeのリソース名</summary>
        private const string GACUTIL
                    = "LANLALOR.EvmeLio.ShellExt.Resource.gacutil.exe";

        /// <summary>
        /// インスタンスの生成を禁じるメソッド
        /// </summary>
        private GacUtilHelper(){}

        /// <summary>
        /// gacutil.exeファイルを作成するメソッド
        /// </summary>
        /// <returns>gacutil.exeファイルのパス</returns>
        public static string CreateGacUtil()
        {
            string netRuntimeDir = RuntimeEnvironment.GetRuntimeDirectory();
            string gacUtilPath = Path.Combine(netRuntimeDir, "gacutil.exe");

            Stream stream = null;
            FileStream fileStream = null;
            try
            {
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(GACUTIL);
                fileStream = new FileStream(gacUtilPath, FileMode.Create, FileAccess.Write, FileShare.Write);

                int b;
                // If no resource has that name, GetManifestResourceStream gives null and the first
                // ReadByte throws, which reaches the caller through the catch below.
                while ((b = stream.ReadByte()) != -1)
                {
                    fileStream.WriteByte((byte)b);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
                if (stream != null) stream.Close();
            }

            return gacUtilPath;
        }
    }
}
