using UnityEngine;
using System.IO;
using System;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Packs and unpacks zip archives with SharpZipLib; every method is static except CreateSample and
/// CompressFolder, which need an instance.
/// </summary>
public class Zipit : MonoBehaviour {

    // Lectura de un fichero comprimido
    public static void ExtractZipFile(string archiveFilenameIn, string password, string outFolder) {

        ZipFile zf = null;
        // Code page 0 makes SharpZipLib read entry names with the system default code page; UnZip
        // sets the same value before reading.
        ZipConstants.DefaultCodePage = 0;
        try {
            FileStream fs = File.OpenRead(archiveFilenameIn);
            zf = new ZipFile(fs);
            if (!String.IsNullOrEmpty(password)) {
                zf.Password = password;	// AES encrypted entries are handled automatically
            }
            foreach (ZipEntry zipEntry in zf) {
                if (!zipEntry.IsFile) {
                    continue;			// Ignore directories
                }
                String entryFileName = zipEntry.Name;
                byte[] buffer = new byte[4096];		// 4K is optimum

                // Manipulate the output filename here as desired.
                String fullZipToPath = Path.Combine(outFolder, entryFileName);
                // Path.Combine lets an entry name such as "../x" or an absolute path leave
                // outFolder, so each resolved path is checked before anything is written.
                if (!IsInsideFolder(outFolder, fullZipToPath)) {
                    continue;			// Ignore entries that resolve outside the output folder
                }
                Stream zipStream = zf.GetInputStream(zipEntry);
                string directoryName = Path.GetDirectoryName(fullZipToPath);
                // GetDirectoryName returns null for a root path, so this check assumes
                // fullZipToPath always sits below some folder.
                if (directoryName.Length > 0)
                    Directory.CreateDirectory(directoryName);

                // Unzip file in buffered chunks. This is just as fast as unpacking
                // to a buffer the full size of the file, but does not waste memory.
                // The "using" will close the stream even if an exception occurs.
                using (FileStream streamWriter = File.Create(fullZipToPath)) {
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zipStream, streamWriter, buffer);
                }
            }
        } finally {
            if (zf != null) {
                // Set here rather than at open time so that closing zf also closes fs, on both
                // normal exit and exceptions.
                zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                zf.Close(); // Ensure we release resources
            }
        }
    }

    // Comprueba que una ruta queda dentro de la carpeta indicada
    private static bool IsInsideFolder(string folder, string path) {
        // The trailing separator is added so that "C:\out" does not accept "C:\outside\file"; an
        // empty folder is taken as the current directory.
        string basePath = Path.GetFullPath(String.IsNullOrEmpty(folder) ? "." : folder);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
            basePath += Path.DirectorySeparatorChar;
        }
        // The comparison is ordinal, so it is case-sensitive even on file systems that ignore
        // case.
        return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
    }

    // Escritura de un fichero comprimido
    public void CreateSample(string outPathname, string password, string folderName) {

        FileStream fsOut = File.Create(outPathname);
        ZipOutputStream zipStream = new ZipOutputStream(fsOut);

        // Level 3 gives up some compression ratio in exchange for speed.
        zipStream.SetLevel(3); //0-9, 9 being the highest level of compression

        zipStream.Password = password;  // optional. Null is the same as not setting. Required if using AES.

        // This setting will strip the leading part of the folder path in the entries, to
        // make the entries relative to the starting folder.
        // To include the full path for each entry up to the drive root, assign folderOffset = 0.
        int folderOffset = folderName.Length + (folderName.EndsWith("\\") || folderName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? 0 : 1);

        // Example: for folderName "C:\data" the offset is 8, so "C:\data\a\b.png" is stored as
        // "a/b.png".
        try {
            CompressFolder(folderName, zipStream, folderOffset);
        } finally {
            // Finally close the zip output stream and zip output file
            zipStream.IsStreamOwner = true;	// Makes close also shut the underlying stream
            zipStream.Close();
        }
    }

    // Recursively compresses a folder structure
    void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset) {

        string[] files = Directory.GetFiles(path);

        foreach (string filename in files) {

            FileInfo fi = new FileInfo(filename);

            // Every path in the recursion begins with the top folder, so one offset computed at
            // the top is valid at every depth.
            string entryName = filename.Substring(folderOffset); // Makes the name in zip based on the folder
            entryName = ZipEntry.CleanName(entryName); // Removes drive from name and fixes slash direction
            ZipEntry newEntry = new ZipEntry(entryName);
            newEntry.DateTime = fi.LastWriteTime; // Note: zip time has a 2 second granularity

            // To permit the zip to be unpacked by built-in extractor in WinXP and Server2003, WinZip 8, Java, and other older code,
            // you need to do one of the following: Specify UseZip64.Off, or set the Size.
            // If the file may be bigger than 4GB, or you do not need WinXP built-in compatibility, you do not need either,
            // but the zip will be in Zip64 format which not all utilities can understand.
            newEntry.Size = fi.Length;

            zipStream.PutNextEntry(newEntry);

            // Zip the file in buffered chunks
            byte[] buffer = new byte[4096];
            using (FileStream streamReader = File.OpenRead(filename)) {
                ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(streamReader, zipStream, buffer);
            }
            zipStream.CloseEntry();
        }

        // Recursively call CompressFolder on all folders
        string[] folders = Directory.GetDirectories(path);
        foreach (string folder in folders) {
            CompressFolder(folder, zipStream, folderOffset);
        }
    }

    // This static method creates a zip archive from the file at path SrcFile,
    // and overwrites any existing zip at path DstFile. Currently zips only single files.
    public static void Zip(string SrcFile, string DstFile) {
        // Open the file as a FileStream object
        FileStream f = new FileStream(SrcFile, FileMode.Open, FileAccess.Read);

        FileStream fileStreamOut = null;
        ZipOutputStream zipOutStream = null;
        // The streams are closed also when the destination can't be opened or a read or write fails.
        try {
            fileStreamOut = new FileStream(DstFile, FileMode.Create, FileAccess.Write);
            zipOutStream = new ZipOutputStream(fileStreamOut);

            byte[] buffer = new byte[4096];

            ZipEntry entry = new ZipEntry(Path.GetFileName(SrcFile));
            zipOutStream.PutNextEntry(entry);

            int size;
            do {
                size = f.Read(buffer, 0, buffer.Length);
                // The final Read returns 0, so the last pass writes nothing and then ends the loop.
                zipOutStream.Write(buffer, 0, size);
            } while (size > 0);
        } finally {
            if (zipOutStream != null) zipOutStream.Close();
            if (fileStreamOut != null) fileStreamOut.Close();
            f.Close();
        }
    }

    // This static method unzips the file at path SrcFile to folder DstFile,
    // overwriting any existing file at DstFile.  Currently only unzips single file zips.
    public static void UnZip(string SrcFile, string DstFile) {
        ZipConstants.DefaultCodePage = 0;
        // create a file stream for the source zip file
        FileStream fileStreamIn = new FileStream(SrcFile, FileMode.Open, FileAccess.Read);

        // create a zipinputstream
        ZipInputStream zipInStream = new ZipInputStream(fileStreamIn);

        // get the entry in the zip (currently works with single file zips)
        ZipEntry entry = zipInStream.GetNextEntry();
        // An archive with no entries has nothing to extract.
        if (entry == null) {
            zipInStream.Close();
            fileStreamIn.Close();
            return;
        }

        // setup a filestream for the destination file
        string destPath = Path.Combine(DstFile, entry.Name);
        // Only the first entry of the archive is extracted, and only when it resolves inside
        // DstFile.
        if (!IsInsideFolder(DstFile, destPath)) {
            zipInStream.Close();
            fileStreamIn.Close();
            return;
        }
        FileStream fileStreamOut = new FileStream(destPath, FileMode.Create, FileAccess.Write);

        // now, read all the zip data to a byte array
        try {
            int size;
            byte[] buffer = new byte[4096];
            do {
                // Read data in chunks of 4k and write to the output filestr
                size = zipInStream.Read(buffer, 0, buffer.Length);
                fileStreamOut.Write(buffer, 0, size);
            } while (size > 0);
        } finally {
            zipInStream.Close();
            fileStreamOut.Close();
            fileStreamIn.Close();
        }
    }
}
