/*
 * Creates and extracts zip archives with SharpZipLib and compresses byte arrays with GZipStream.
 * Each archive builder clamps the level with Level, opens a ZipOutputStream on the target, writes
 * every file through Zip and reports a ZipResult. Errors are caught and returned as Unknow results
 * carrying the exception message instead of being thrown. Folder archives recurse through ZipDir,
 * which adds a directory entry for each subfolder, and UnZip resolves each entry's target through
 * EntryPath before writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.IO.Compression;

namespace LordaNix.CCDPFileReader.Zip {
    /// <summary>
    ///  压缩工具类
    /// </summary>
    public class ZipTool {
        /// <summary>
        /// 缓冲区大小，1M
        /// </summary>
        private static int MAX_BUF_SIZE = 1048576;
        /// <summary>
        /// 默认的压缩文件后缀
        /// </summary>
        private static string DEFAULT_ZIP_EXTENSION = ".zip";

        /// <summary>
        /// ZIP压缩单个文件
        /// </summary>
        /// <param name="simpleFile">待压缩的源文件</param>
        /// <param name="outPath">压缩后的zip文件存放路径，可为空，为空时存放在源文件所在目录中</param>
        /// <param name="level">压缩级别</param>
        public static ZipResult ZipFile(string simpleFile, string outPath, int level = 5) {
            // The level is clamped first, so 0 becomes 1 and 12 becomes 9.
            level = Level(level);
            try {
                if (!System.IO.File.Exists(simpleFile)) return ZipResult.Result(EnumZipResult.NOT_EXIST);
                FileInfo finfo = new FileInfo(simpleFile);
                // With no outPath the archive sits next to the source with its extension changed
                // to .zip; a directory outPath gets the name appended directly, so it needs a
                // trailing separator.
                if (string.IsNullOrWhiteSpace(outPath)) {
                    outPath = FileUtil.ChangeExtension(simpleFile, DEFAULT_ZIP_EXTENSION);
                } else if (FileUtil.IsDir(outPath)) {
                    outPath = outPath + FileUtil.FileNameNoExtension(simpleFile) + DEFAULT_ZIP_EXTENSION;
                }
                using (ZipOutputStream zos = new ZipOutputStream(File.Create(outPath))) {
                    zos.SetLevel(level);//设置压缩质量(0-9),如果太大，则把0-9改为0或9
                    // The entry is named after the source file alone, without folders; returning
                    // here still disposes the stream and leaves the created file on disk.
                    if (!Zip(zos, simpleFile)) return ZipResult.Unknow("压缩文件失败：" + simpleFile);//压缩文件
                    // Finish writes the archive's central directory, which a reader needs to list
                    // the entries.
                    zos.Finish();
                    zos.Close();
                }
                return ZipResult.Ok();
            } catch (Exception ex) {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// ZIP压缩多个文件
        /// </summary>
        /// <param name="files">待压缩的源文件数组</param>
        /// <param name="outputFile">压缩后的zip文件存放路径</param>
        /// <param name="level">压缩级别</param>
        public static ZipResult ZipFiles(string[] files, string outputFile, int level = 5) {
            // Null or empty input returns NO_FILES before any file is created.
            if (files == null || files.Length == 0) return ZipResult.Result(EnumZipResult.NO_FILES);
            level = Level(level);
            try {
                // An outputFile without a folder part returns NO_OUTPUT; a missing folder is
                // created.
                string parentDir = System.IO.Path.GetDirectoryName(outputFile);
                if (string.IsNullOrEmpty(parentDir)) return ZipResult.Result(EnumZipResult.NO_OUTPUT);
                if (!Directory.Exists(parentDir)) Directory.CreateDirectory(parentDir);
                // parentDir is reused as a lowercase prefix to strip from each source path when
                // forming its entry name.
                parentDir = outputFile.Replace("\\", "/").Replace(".zip", "").ToLower();
                int zippedFileCount = 0;
                using (ZipOutputStream zos = new ZipOutputStream(File.Create(outputFile))) {
                    zos.SetLevel(level);//设置压缩质量(0-9),如果太大，则把0-9改为0或9
                    foreach (var file in files) {
                        if (File.Exists(file)) {
                            // Example: outputFile "C:\out\pack.zip" gives prefix "c:/out/pack";
                            // source "C:\out\pack\dtable\a.db" becomes "c:/out/pack/zip/a.db" and
                            // then entry "zip/a.db". A source outside that prefix keeps its full
                            // lowercased path as the entry name.
                            string relative = file.Replace("\\", "/").ToLower().Replace("dtable", "zip").Replace(parentDir, "").TrimStart("/".ToCharArray());
                            if (Zip(zos, file, relative, true)) zippedFileCount++;//压缩文件
                            zos.Flush();
                        }
                    }
                    zos.Finish();
                    zos.Close();
                }
                // OK only when every listed file was written; a missing or unreadable one gives
                // OK_BUT_MISS_FILES.
                return zippedFileCount == files.Length ? ZipResult.Ok() : ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);
            } catch (Exception ex) {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// ZIP压缩多个文件
        /// </summary>
        /// <param name="files">待压缩的源文件数组</param>
        /// <param name="outPath">压缩后的zip文件存放路径</param>
        /// <param name="zipName">压缩文件名</param>
        /// <param name="level">压缩级别</param>
        public static ZipResult ZipFiles(List<string> files, string outPath, string zipName, int level = 5) {
            if (files == null || files.Count == 0) return ZipResult.Result(EnumZipResult.NO_FILES);
            level = Level(level);
            try {
                // Example: outPath "D:/out/" and zipName "a.zip" give "D:/out//a.zip", collapsed
                // to "D:/out/a.zip"; the folder is not created here, so a missing one makes
                // File.Create throw into the Unknow result.
                string outputFile = (outPath + "/" + zipName).Replace("//", "/");
                int zippedFileCount = 0;
                using (ZipOutputStream zos = new ZipOutputStream(File.Create(outputFile))) {
                    zos.SetLevel(level);//设置压缩质量(0-9),如果太大，则把0-9改为0或9
                    foreach (var file in files) {
                        // Only paths containing "en.db" and not "version" are archived.
                        if (file.Contains("en.db") && !file.Contains("version")) {
                            // The entry name is the path with backslashes turned to "/" and
                            // outPath removed; Replace is case-sensitive, so a differently cased
                            // prefix stays in the name.
                            string relative = file.Replace("\\", "/").Replace(outPath, "");
                            if (File.Exists(file)) {
                                if (Zip(zos, file, relative, true)) zippedFileCount++;//压缩文件
                                zos.Flush();
                            }
                        }
                    }
                    zos.Finish();
                    zos.Close();
                }
                // The count is compared against the whole list, so any path skipped by the filter
                // above also gives OK_BUT_MISS_FILES.
                return zippedFileCount == files.Count ? ZipResult.Ok() : ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);
            } catch (Exception ex) {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="zos"></param>
        /// <param name="file"></param>
        /// <param name="relative">压缩到压缩包文件夹结构</param>
        /// <param name="withFileName">relative是否已包含文件名</param>
        /// <returns></returns>
        private static bool Zip(ZipOutputStream zos, string file, string relative = null, bool withFileName = false) {
            try {
                // Zip64 extensions are switched off for every entry written.
                zos.UseZip64 = UseZip64.Off;
                string fileName;
                // The entry name is the bare file name when relative is empty, relative itself
                // when withFileName is set, and otherwise relative combined with the file name.
                if (string.IsNullOrWhiteSpace(relative)) {
                    fileName = FileUtil.GetFileName(file);
                } else {
                    if (withFileName)
                        fileName = relative;
                    else
                        fileName = Path.Combine(relative, FileUtil.GetFileName(file));
                }
                ZipEntry entry = new ZipEntry(fileName);
                // Entries carry the current time, not the file's own timestamp.
                entry.DateTime = DateTime.Now;
                zos.PutNextEntry(entry);
                using (FileStream fs = File.OpenRead(file)) {
                    int size = 0;
                    long bytelen = fs.Length;
                    // The buffer is the file size capped at MAX_BUF_SIZE: a 300-byte file is read
                    // in one 300-byte chunk and a 3 MB file in 1 MB chunks. An empty file gets a
                    // zero-length buffer, the first Read returns 0 and the entry stays empty.
                    if (bytelen > MAX_BUF_SIZE) {
                        size = MAX_BUF_SIZE;
                    } else {
                        size = (int)bytelen;
                    }
                    byte[] buffer = new byte[size];
                    int read = 0;
                    while ((read = fs.Read(buffer, 0, size)) > 0) {
                        zos.Write(buffer, 0, read);
                    }
                    fs.Close();
                }
                return true;
            } catch (Exception) {
            }
            // Reached only from the catch: any failure, such as an unreadable file, reports false,
            // and an entry put before the failure stays in the archive.
            return false;
        }

        /// <summary>
        /// 压缩文件夹下的文件到制定路径的ZIP文件,并去掉压缩的根目录
        /// </summary>
        /// <param name="directory">指定的文件夹</param>
        /// <param name="outPath">压缩后的zip文件存放路径，可为空，为空时存放在源文件所在目录中</param>
        /// <param name="level">压缩级别</param>
        public static ZipResult ZipFiles(string directory, ref List<string> includeFiles, string outPath, int level = 5) {
            // Checks run in order: a path that is not a folder gives NOT_DIRECTORY, then an empty
            // list gives NO_FILES.
            if (!FileUtil.IsDir(directory)) return ZipResult.Result(EnumZipResult.NOT_DIRECTORY);
            if (includeFiles == null || includeFiles.Count == 0) return ZipResult.Result(EnumZipResult.NO_FILES);
            level = Level(level);
            try {
                if (string.IsNullOrWhiteSpace(outPath)) {
                    // The default target is a .zip named after the folder and placed beside it in
                    // its parent.
                    outPath = Path.Combine(FileUtil.Parent(directory), FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION);
                } else if (FileUtil.IsDir(outPath)) {
                    outPath = outPath + FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION;
                }

                ZipResult result = ZipResult.Ok();
                using (ZipOutputStream zos = new ZipOutputStream(File.Create(outPath))) {
                    zos.SetLevel(level);

                    //压缩文件
                    string file = string.Empty;
                    foreach (var item in includeFiles) {
                        // Each listed item is a path relative to directory and is used unchanged
                        // as the entry name.
                        file = Path.Combine(directory, item);
                        if (File.Exists(file)) {
                            // Missing files are skipped; an unreadable one gives OK_BUT_MISS_FILES.
                            if (!Zip(zos, file, item, true)) result = ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);
                            zos.Flush();
                        }
                    }

                    zos.Finish();
                    zos.Close();
                }
                return result;
            } catch (Exception ex) {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// ZIP压缩指定文件夹并保留目录结构，压缩包中的文件会丢失根目录的名称
        /// </summary>
        /// <param name="directory">待压缩的文件夹路径</param>
        /// <param name="outPath">压缩后的zip文件存放路径，可为空，为空时存放在源文件所在目录中</param>
        /// <param name="level">压缩级别</param>
        public static ZipResult ZipDirectory(string directory, string outPath, int level = 5) {
            if (!FileUtil.IsDir(directory)) return ZipResult.Result(EnumZipResult.NOT_DIRECTORY);
            level = Level(level);
            try {
                if (string.IsNullOrWhiteSpace(outPath)) {
                    // Same target rules as ZipFiles above: beside the folder by default, or
                    // appended directly to a directory outPath.
                    outPath = Path.Combine(FileUtil.Parent(directory), FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION);
                } else if (FileUtil.IsDir(outPath)) {
                    outPath = outPath + FileUtil.GetFileName(directory) + DEFAULT_ZIP_EXTENSION;
                }
                using (ZipOutputStream zos = new ZipOutputStream(File.Create(outPath))) {
                    zos.SetLevel(level);
                    // Entries are relative to the folder itself, so the folder's own name is not a
                    // level inside the archive.
                    // A file or folder that could not be read gives OK_BUT_MISS_FILES.
                    if (!ZipDir(zos, directory)) return ZipResult.Result(EnumZipResult.OK_BUT_MISS_FILES);//压缩文件
                    zos.Finish();
                    zos.Close();
                }
                return ZipResult.Ok();
            } catch (Exception ex) {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// 解压文件方法，一次只能解一个文件
        /// 例如：UnZip(@"d:/test.zip", @"d:/test1/");这样就把d盘下的test.zip文件解压到d盘下的test1文件中去
        /// </summary>
        /// <param name="zipedFile">zip压缩文件</param>
        /// <param name="output">解压到的目录，为空时默认解压到当前目录</param>
        public static ZipResult UnZip(string zipedFile, string output) {
            try {
                if (!System.IO.File.Exists(zipedFile))
                    return ZipResult.Result(EnumZipResult.NOT_EXIST);
                if (string.IsNullOrWhiteSpace(output)) {
                    output = FileUtil.Parent(zipedFile);
                }
                if (!Directory.Exists(output))
                    Directory.CreateDirectory(output);
                // From here the target folder ends in a single "/", whatever separator the caller
                // used.
                output = output.TrimEnd('/').TrimEnd('\\') + "/";
                //解压缩时采用1M缓冲区
                byte[] data = new byte[MAX_BUF_SIZE];
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipedFile))) {
                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null) {
                        // Directory entries have an empty file name, so they only create folders;
                        // file entries create their folder before the file.
                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);
                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(EntryPath(output, directoryName));
                        if (fileName != String.Empty) {
                            // File.Create overwrites an existing file of the same name.
                            using (FileStream streamWriter = File.Create(EntryPath(output, theEntry.Name))) {
                                int size;
                                while (true) {
                                    // s.Read returns the current entry's bytes and then 0 at its
                                    // end, which hands control back to GetNextEntry.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0) {
                                        streamWriter.Write(data, 0, size);
                                    } else {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return ZipResult.Ok();
            } catch (Exception ex) {
                return ZipResult.Unknow(ex.Message);
            }
        }

        /// <summary>
        /// 取得压缩包条目在解压目录下的完整路径，条目不在解压目录内时抛出异常
        /// </summary>
        /// <param name="output">解压到的目录</param>
        /// <param name="name">条目名称</param>
        private static string EntryPath(string output, string name) {
            // basePath gets a trailing separator so that a sibling such as "out2" cannot pass a
            // prefix check against "out".
            string basePath = Path.GetFullPath(output);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
            // Example: with output "d:/t/", the name "../x.txt" resolves beside d:/t rather than
            // inside it, so this throws and UnZip returns an Unknow result and stops; the
            // comparison ignores case.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Entry is outside the target directory: " + name);
            return fullPath;
        }

        /// <summary>
        /// 将级别限制在1到9之间
        /// </summary>
        /// <param name="level"></param>
        private static int Level(int level) {
            if (level <= 0) level = 1;
            if (level > 9) level = 9;
            return level;
        }

        /// <summary>
        /// 递归压缩文件夹下所有文件
        /// </summary>
        /// <param name="zos"></param>
        /// <param name="root">要压缩的文件夹根目录</param>
        /// <param name="relative">相对目录</param>
        private static bool ZipDir(ZipOutputStream zos, string root, string relative = null) {
            try {
                // root is normalized to end in "/" so that Replace(root, "") in the folder loop
                // strips the prefix from subfolder paths.
                root = root.TrimEnd('/').TrimEnd('\\') + "/";
                string realPath = string.Empty;
                bool whole = true;
                if (string.IsNullOrWhiteSpace(relative)) realPath = root;
                else realPath = Path.Combine(root, relative);
                string[] fileArr = Directory.GetFiles(realPath);
                if (fileArr != null && fileArr.Length > 0) {
                    foreach (var file in fileArr) {
                        // Zip is called before && so every file is attempted even after an earlier
                        // failure; whole only records that one failed.
                        whole = Zip(zos, file, relative) && whole;
                    }
                }

                var dirArr = Directory.GetDirectories(realPath);
                if (dirArr.Length > 0) {
                    foreach (var dir in dirArr) {
                        // relative is rebuilt from each subfolder's full path, so sibling folders
                        // do not inherit each other's prefix; the trailing "/" makes the ZipEntry
                        // a directory entry.
                        relative = dir.Replace(root, "");
                        relative = relative.Replace("//", "/") + "/";
                        ZipEntry entry = new ZipEntry(relative);
                        zos.PutNextEntry(entry);
                        whole = ZipDir(zos, root, relative) && whole;
                    }
                }
                return whole;
            } catch (Exception ex) {
                string msg = ex.Message;
            }
            // Reached after an exception, such as an unreadable folder; the whole level counts as
            // failed, and entries already written stay in the archive.
            return false;
        }

        #region gzip 压缩解压

        public static byte[] Compress(byte[] data) {
            try {
                MemoryStream ms = new MemoryStream();
                // leaveOpen is true so ms stays readable after zip.Close, which writes the
                // remaining compressed data and the gzip trailer.
                GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true);
                zip.Write(data, 0, data.Length);
                zip.Close();

                // ms.Length equals the number of compressed bytes written, so the buffer holds
                // exactly the gzip output.
                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                ms.Close();
                return buffer;
            } catch (Exception ex) {
                // Rethrown as a plain Exception carrying only the message, which drops the
                // original type and stack.
                throw new Exception(ex.Message);
            }
        }

        public static byte[] Decompress(byte[] data) {
            try {
                MemoryStream ms = new MemoryStream(data);
                GZipStream zip = new GZipStream(ms, CompressionMode.Decompress, true);
                MemoryStream output = new MemoryStream();
                // The output is drained in 4096-byte chunks until Read returns 0, so its size need
                // not be known beforehand.
                byte[] buffer = new byte[0x1000];
                while (true) {
                    int readLen = zip.Read(buffer, 0, buffer.Length);
                    if (readLen <= 0) {
                        break;
                    }
                    output.Write(buffer, 0, readLen);
                }
                zip.Close();
                ms.Close();
                output.Position = 0;
                buffer = output.ToArray();
                output.Close();
                return buffer;
            } catch (Exception ex) {
                throw new Exception(ex.Message);
            }
        }

        #endregion
    }
}
