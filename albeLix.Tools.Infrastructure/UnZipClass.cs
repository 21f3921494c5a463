/*
 * Extracts the entries of a zip archive, optionally password-protected, into an existing directory
 * and recreates the entries' folder structure. Entries are read in order from one ZipInputStream.
 * Each entry's folder is checked to resolve inside the target before it is created. File data is
 * then copied from the stream to a new file, unless the file exists and overwriting is off.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 解压ZIP文件
    /// </summary>
    public class UnZipClass
    {
        /// <summary>
        /// 解压功能(解压压缩文件到指定目录)
        /// </summary>
        /// <param name="ZipFile">待解压的Zip文件</param>
        /// <param name="TargetDirectory">解压要存放的目录</param>
        /// <param name="Password">压缩包密码</param>
        /// <param name="OverWrite">是否覆盖已存在的文件</param>
        public static void UnZip(string ZipFile, string TargetDirectory, string Password = null, bool OverWrite = true)
        {
            if (!Directory.Exists(TargetDirectory))//判断目标目录是否存在，不存在则抛出异常
                throw new FileNotFoundException("指定的目录: " + TargetDirectory + " 不存在!");
            TargetDirectory = Path.GetFullPath(TargetDirectory);

            // The trailing separator makes the prefix test below match only paths inside the
            // directory, not a sibling whose name merely starts the same way.
            if (!TargetDirectory.EndsWith("\\"))//结尾是否是\\字符串
                TargetDirectory += "\\";

            string targetFullPath = Path.GetFullPath(TargetDirectory);//解压目录的完整路径

            //读取压缩文件(zip文件)，准备解压缩
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(ZipFile)))
            {
                s.Password = Password;//Zip文件密码
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = "";
                    string pathToZip = theEntry.Name;

                    // For a top-level entry GetDirectoryName returns empty, so directoryName is
                    // just a separator and the file lands in the target directory itself.
                    if (pathToZip != "")
                        directoryName = Path.GetDirectoryName(pathToZip) + "\\";//获取目录

                    string fileName = Path.GetFileName(pathToZip);//获取文件名

                    string entryFullPath = Path.GetFullPath(TargetDirectory + directoryName);
                    // An entry such as "..\other\a.txt" resolves outside the target and stops the
                    // extraction with an exception; entries written before it stay on disk.
                    if (!entryFullPath.StartsWith(targetFullPath, StringComparison.OrdinalIgnoreCase))//条目必须位于解压目录之内
                        throw new InvalidDataException("压缩包中的条目路径无效: " + pathToZip);

                    Directory.CreateDirectory(TargetDirectory + directoryName);//生成解压目录

                    // Folder entries have an empty file name, so only their directory is created.
                    if (fileName != "")//文件
                    {
                        // When the file exists and OverWrite is false, the entry is skipped and
                        // the existing file is kept.
                        if ((File.Exists(TargetDirectory + directoryName + fileName) && OverWrite) || (!File.Exists(TargetDirectory + directoryName + fileName)))//判断文件是否存在,以及是否允许覆盖
                        {
                            //创建解压文件
                            using (FileStream streamWriter = File.Create(TargetDirectory + directoryName + fileName))
                            {
                                int size = 2048; byte[] data = new byte[2048];//2Kb大小专用于复制流
                                while (true)
                                {
                                    // Read returns 0 at the end of the current entry, not the
                                    // whole archive, so each loop copies exactly one entry's data
                                    // in 2048-byte chunks.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                        streamWriter.Write(data, 0, size);
                                    else
                                        break;
                                }
                                //关闭当前解压文件流
                                streamWriter.Close();
                            }
                        }
                    }
                }
                //关闭Zip文件流
                s.Close();
            }
        }
    }
}
