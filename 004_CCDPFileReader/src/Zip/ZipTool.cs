/*
 * Builds zip archives with SharpZipLib's ZipOutputStream, extracts them with ZipInputStream, and
 * gzips byte arrays with GZipStream. Each archiving entry point checks its inputs, clamps the
 * level with Level and opens one output stream. It then adds files through Zip, which writes one
 * entry per file in chunks of at most 1 MiB, or a whole tree through the recursive ZipDir, and
 * ends with Finish. Failures come back as ZipResult values; only Compress and Decompress throw.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace CCDPFileReader.Zip
{
    public class ZipTool
    {
        /// <summary>
        /// Caps the copy buffer at 1024 * 1024 = 1,048,576 bytes, both in Zip when reading a file
        /// and as UnZip's fixed buffer.
        /// </summary>
        private static int MAX_BUF_SIZE = 1024 * 1024;
        private static string DEFAULT_ZIP_EXTENSION = ".zip";

        /// <summary>
        ///     ZIP 压缩文件
        /// </summary>
        /// <param name="simpleFile">简单文件</param>
        /// <param name="outPath">压缩文件保存位置</param>
        /// <param name="level"> 压缩比 1 - 9 值越大压缩比越大 缺省为5</param>
        /// <returns></returns>
        public static ZipResult ZipFile(string simpleFile, string outPath, int level = 5)
        {
            level = Level(level);
            try
            {
                if (!File.Exists(simpleFile))
                {
                    return ZipResult.Result(EnumZipResult.NOT_EXIST);
                }


                FileInfo fil = new FileInfo(simpleFile);

                // A blank outPath puts the archive beside the source with .zip, so "d/a.txt" gives
                // "d/a.zip". An existing folder is joined by plain concatenation: "d/out/" gives
                // "d/out/a.zip", but "d/out" gives "d/outa.zip". Any other value is used as the
                // archive path.
                if (string.IsNullOrWhiteSpace(outPath))
                {
                    outPath = FileUtil.ChangeExtension(simpleFile, DEFAULT_ZIP_EXTENSION);
                }
                else if (FileUtil.IsDir(outPath))
                {
                    outPath = outPath + FileUtil.FileNameNoExtension(simpleFile) + DEFAULT_ZIP_EXTENSION;
                }

                // File.Create replaces any archive already at outPath, and the using block closes
                // the stream even on the early return below.
                using (ZipOutputStream zipOut = new ZipOutputStream(File.Create(outPath)))
                {
                    zipOut.SetLevel(level);

                    if (!Zip(zipOut, simpleFile))
                    {
                        return ZipResult.Unknow("压缩文件失败：" + simpleFile);
                    }
                    zipOut.Finish();
                    zipOut.Close();
                }

                return ZipResult.Ok();
            }
            catch (Exception ex)
            {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// Entry names come from stripping the archive path, minus ".zip", off each file path.
        /// Missing files are skipped but still counted in files.Length, so any skip gives
        /// OK_BUT_MISS_FILES.
        /// </summary>
        public static ZipResult ZipFiles(string[] files, string outputFile, int level = 5)
        {
            if (files == null || files.Length == 0)
            {
                return ZipResult.Result(EnumZipResult.NO_FILES);
            }
            level = Level(level);
            try
            {
                //创建zip文件 检查目录是否存在

                string dir = Path.GetDirectoryName(outputFile);
                // A bare file name such as "a.zip" has no folder part and gives NO_OUTPUT.
                if (string.IsNullOrEmpty(dir))
                {
                    return ZipResult.Result(EnumZipResult.NO_OUTPUT);
                }

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // dir is reused as the prefix to strip, e.g. C:\Data\Pack.zip becomes
                // "c:/data/pack".
                dir = outputFile.Replace("\\", "/").Replace(".zip", "").ToLower();

                int succ = 0;
                using (ZipOutputStream zipOut = new ZipOutputStream(File.Create(outputFile)))
                {
                    zipOut.SetLevel(level);

                    foreach (string file in files)
                    {
                        if (!File.Exists(file))
                        {
                            continue;
                        }

                        // For that archive, C:\Data\Pack\sub\x.db becomes "c:/data/pack/sub/x.db",
                        // then "/sub/x.db", then the entry "sub/x.db". Entry names come out
                        // lowercase, and "dtable" is turned into "zip" before the prefix is
                        // removed.
                        string relative = file.Replace("\\", "/").ToLower().Replace("dtable", "zip").Replace(dir, "").TrimStart("/".ToCharArray());

                        if (Zip(zipOut, file, relative, true))
                        {
                            succ++;
                        }

                        zipOut.Flush();
                    }


                    zipOut.Finish();
                    zipOut.Close();
                }


                return succ == (files.Length) ? ZipResult.Ok() : ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);
            }
            catch (Exception ex)
            {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// Only paths containing "en.db" and not containing "version" are added. Every other path,
        /// and any missing file, still counts in files.Count, so such a list gives
        /// OK_BUT_MISS_FILES.
        /// </summary>
        public static ZipResult ZipFiles(List<string> files, string outPath, string zipName, int level = 5)
        {
            if (files == null || files.Count == 0)
            {
                return ZipResult.Result(EnumZipResult.NO_FILES);
            }

            level = Level(level);

            try
            {
                string outFile = outPath + "/" + zipName;
                // Collapses the doubled slash when outPath already ends in "/", so "d:/out/" and
                // "a.zip" give "d:/out/a.zip".
                outFile = outFile.Replace("//", "/");

                int succ = 0;
                using (ZipOutputStream zipOut = new ZipOutputStream(File.Create(outFile)))
                {
                    zipOut.SetLevel(level);

                    foreach (string file in files)
                    {
                        if (!file.Contains("en.db") || file.Contains("version"))
                        {
                            continue;
                        }

                        // Backslashes become "/" before outPath is removed, case-sensitively. With
                        // outPath "d:/out", the file d:\out\x\en.db becomes the entry "/x/en.db".
                        string relative = file.Replace("\\", "/").Replace(outPath, "");

                        if (!File.Exists(file))
                        {
                            continue;
                        }

                        if (Zip(zipOut, file, relative, true))
                        {
                            succ++;
                        }

                        zipOut.Flush();
                    }


                    zipOut.Finish();
                    zipOut.Close();
                }

                return succ == files.Count ? ZipResult.Ok() : ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);
            }
            catch (Exception ex)
            {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        ///     ZIP 压缩文件
        /// </summary>
        /// <param name="zos">压缩的ZIP流</param>
        /// <param name="file">文件</param>
        /// <returns></returns>
        private static bool Zip(ZipOutputStream zos, string file, string relative = null, bool withFileName = false)
        {
            try
            {
                zos.UseZip64 = UseZip64.Off;
                string zipPath = "";
                if (string.IsNullOrWhiteSpace(relative))
                {
                    zipPath = FileUtil.GetFileName(file);
                }
                else
                {
                    zipPath = withFileName ? relative : Path.Combine(relative, FileUtil.GetFileName(file));
                }

                ZipEntry ze = new ZipEntry(zipPath);
                // Stamps the entry with the current time, not the source file's modification time.
                ze.DateTime = DateTime.Now;
                zos.PutNextEntry(ze);

                using (FileStream zin = File.OpenRead(file))
                {
                    int bufferSize = 0;
                    long len = zin.Length;

                    // The buffer is the file length capped at MAX_BUF_SIZE: a 300-byte file is
                    // read in one 300-byte chunk, and 5 MiB in chunks of up to 1 MiB. An empty
                    // file gets a zero-length buffer, so the first Read returns 0 and the entry
                    // stays empty.
                    if (len > MAX_BUF_SIZE)
                        bufferSize = MAX_BUF_SIZE;
                    else
                        bufferSize = (int)len;


                    byte[] buffer = new byte[bufferSize];
                    int readLen = 0;

                    while ((readLen = zin.Read(buffer, 0, bufferSize)) > 0)
                    {
                        zos.Write(buffer, 0, readLen);
                    }

                    zin.Close();
                    zin.Dispose();
                }

                return true;
            }
            catch (Exception ex)
            {
            }

            return false;
        }
         
        /// <summary>
        /// includeFiles holds paths relative to directory and doubles as the entry names. Missing
        /// files are skipped silently; a file that fails to add gives OK_BUT_MISS_FILES.
        /// </summary>
        public static ZipResult ZipFiles(string directory, ref List<string> includeFiles, string outPath, int level = 5)
        {
            if (!FileUtil.IsDir(directory))
            {
                return ZipResult.Result(EnumZipResult.NOT_DIRECTORY);
            }

            if (includeFiles == null || includeFiles.Count == 0)
            {
                return ZipResult.Result(EnumZipResult.NO_FILES);
            }

            level = Level(level);

            try
            {
                // A blank outPath puts data.zip beside a "d:/data" folder. An existing-folder
                // outPath is concatenated as in ZipFile, so it needs a trailing separator.
                if (string.IsNullOrWhiteSpace(outPath))
                {
                    outPath = Path.Combine(FileUtil.Parent(directory), FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION);
                }
                else if (FileUtil.IsDir(outPath))
                {
                    outPath = outPath + FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION;
                }

                ZipResult result = ZipResult.Ok();
                using (ZipOutputStream zipOut = new ZipOutputStream(File.Create(outPath)))
                {
                    zipOut.SetLevel(level);

                    string incluedFile = string.Empty;
                    foreach (string file in includeFiles)
                    {
                        incluedFile = Path.Combine(directory, file);
                        if (!File.Exists(incluedFile))
                        {
                            continue;
                        }
                        // file doubles as the entry name, with separators as given. A failed add
                        // marks the result, but the loop goes on with the rest.
                        if (!Zip(zipOut, incluedFile, file, true))
                        {
                            result = ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);
                        }
                        zipOut.Flush();
                    }

                    zipOut.Finish();
                    zipOut.Close();
                }

                return result;
            }
            catch (Exception ex)
            {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        ///     压缩文件夹
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="outPath"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static ZipResult ZipDirectory(string directory, string outPath, int level = 5)
        {
            if (!FileUtil.IsDir(directory))
            {
                return ZipResult.Result(EnumZipResult.NOT_DIRECTORY);
            }

            level = Level(level);

            try
            {
                if (string.IsNullOrWhiteSpace(outPath))
                {
                    outPath = Path.Combine(FileUtil.Parent(directory), FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION);
                }
                else if (FileUtil.IsDir(outPath))
                {
                    outPath = outPath + FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION;
                }

                using (ZipOutputStream zipOut = new ZipOutputStream(File.Create(outPath)))
                {
                    zipOut.SetLevel(level);


                    // A file or folder that could not be read gives OK_BUT_MISS_FILES.
                    if (!ZipDir(zipOut, directory))
                    {
                        return ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);
                    }

                    zipOut.Finish();
                    zipOut.Close();
                }

                return ZipResult.Ok();
            }
            catch (Exception ex)
            {
                return ZipResult.Unknow(ex.Message);
            }
        }


        /// <summary>
        ///     解压文件到制定目录
        /// </summary>
        /// <param name="zipedFile"></param>
        /// <param name="output"></param>
        public static ZipResult UnZip(string zipedFile, string output)
        {
            try
            {
                if (!File.Exists(zipedFile))
                {
                    return ZipResult.Result(EnumZipResult.NOT_EXIST);
                }

                // With no output folder, the archive's own folder is used. The target folder is
                // created if missing.
                if (string.IsNullOrWhiteSpace(output))
                {
                    output = FileUtil.Parent(zipedFile);
                }

                if (!Directory.Exists(output))
                {
                    Directory.CreateDirectory(output);
                }

                // output is made to end in one "/" so entry names can be appended directly, and
                // outputFull is its absolute form for the containment check.
                output = output.TrimEnd('/').TrimEnd('\\') + "/";
                string outputFull = Path.GetFullPath(output);

                byte[] buffer = new byte[MAX_BUF_SIZE];
                int readLen = 0;

                using (ZipInputStream zipIn = new ZipInputStream(File.OpenRead(zipedFile)))
                {
                    ZipEntry entry;
                    while ((entry = zipIn.GetNextEntry()) != null)
                    {
                        string directory = Path.GetDirectoryName(entry.Name);
                        string fileName = Path.GetFileName(entry.Name);

                        // Skips an entry unless both its full path and its folder resolve inside
                        // outputFull, so a name such as "../x.txt" is not written.
                        if (!IsInsideDirectory(outputFull, output + entry.Name) ||
                            !IsInsideDirectory(outputFull, output + directory))
                        {
                            continue;
                        }

                        if (directory.Length > 0)
                        {
                            Directory.CreateDirectory(output + directory);
                        }

                        // A folder entry such as "sub/" has an empty file name and writes no file.
                        if (fileName != string.Empty)
                        {
                            using (FileStream streamWriter = File.Create(output + entry.Name.Replace("/", "//")))
                            {
                                while (true)
                                {
                                    // ZipInputStream.Read returns only the current entry's bytes
                                    // and returns 0 at that entry's end.
                                    readLen = zipIn.Read(buffer, 0, buffer.Length);

                                    if (readLen <= 0)
                                        break;

                                    streamWriter.Write(buffer, 0, readLen);
                                }
                            }
                        }
                    }
                }


                return ZipResult.Ok();
            }
            catch (Exception ex)
            {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// Compares resolved full paths by prefix, ignoring case. baseFull keeps output's trailing
        /// separator, so "d:/outer" does not pass for base "d:/out/". Any exception from
        /// GetFullPath, as for invalid characters, counts as outside.
        /// </summary>
        private static bool IsInsideDirectory(string baseFull, string path)
        {
            try
            {
                string full = Path.GetFullPath(path);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clamps to 1 through 9, so 0 or -3 becomes 1 and 12 becomes 9.
        /// </summary>
        private static int Level(int level)
        {
            if (level <= 0)
            {
                level = 1;
            }

            if (level > 9)
            {
                level = 9;
            }

            return level;
        }

        /// <summary>
        /// Adds the files of root, or of root/relative, then recurses into each subfolder, writing
        /// a folder entry ending in "/" before its contents. relative is the subfolder path with
        /// the root text removed. For example, root "d:/data" becomes "d:/data/", its child
        /// "d:/data/sub" becomes "sub/", and files there are named "sub/" plus the file name.
        /// </summary>
        private static bool ZipDir(ZipOutputStream zos, string root, string relative = null)
        {
            try
            {
                root = root.TrimEnd('/').TrimEnd('\\') + "/";
                string path = string.Empty;
                bool whole = true;
                if (string.IsNullOrWhiteSpace(relative))
                {
                    path = root;
                }
                else
                {
                    path = Path.Combine(root, relative);
                }

                string[] files = Directory.GetFiles(path);

                if (files != null && files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        // Zip runs before the && test, so every file is tried even after a
                        // failure; whole only records that one failed.
                        whole = Zip(zos, file, relative) && whole;
                    }
                }

                string[] dirs = Directory.GetDirectories(path);
                if (dirs.Length > 0)
                {
                    foreach (string subDir in dirs)
                    {
                        // Reassigning relative does not affect this level's files, which were
                        // already added with the earlier value.
                        relative = subDir.Replace(root, "");
                        relative = relative.Replace("//", "/") + "/";

                        ZipEntry entry = new ZipEntry(relative);
                        zos.PutNextEntry(entry);

                        whole = ZipDir(zos, root, relative) && whole;
                    }
                }

                // False if any file or subfolder failed; an exception while listing also ends in
                // false.
                return whole;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// 二进制压缩算法
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Compress(byte[] data)
        {
            try
            {
                var output = new MemoryStream();
                var compress = new GZipStream(output, CompressionMode.Compress, true);
                compress.Write(data, 0, data.Length);
                compress.Close();

                var buffer = new byte[output.Length];
                output.Position = 0;
                output.Read(buffer, 0, buffer.Length);
                output.Close();

                return buffer;
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

        }

        /// <summary>
        /// 二进制解压缩算法
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Decompress(byte[] data)
        {
            try
            {
                var input = new MemoryStream(data);
                var decompress = new GZipStream(input, CompressionMode.Decompress, true);

                var output = new MemoryStream();
                var buffer = new byte[4096];
                while (true)
                {
                    int readLen = decompress.Read(buffer, 0, buffer.Length);
                    if (readLen <= 0)
                    {
                        break;
                    }

                    output.Write(buffer, 0, readLen);
                }
                decompress.Close();
                input.Close();

                output.Position = 0;
                var bytes = output.ToArray();
                output.Close();

                return bytes;
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

    }
}
