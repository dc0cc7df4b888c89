using System;
using System.IO; // import System.IO
using System.Text; // import System.Text
using UnityEngine; // import UnityEngine

[CreateAssetMenu(fileName = "Data System", menuName = "Data System/File Functions", order = 4)]

//Purpose: to load, read, write, and save files

public class FileFunctions : ScriptableObject {
    public gStringFunction stringFunction;
    public gStringMemory stringMemory;

    // public member function to read log file by providing file name
    public bool LoadLogFile(string fileName) {
        // Open File
        try {
            StreamReader fileHandle = iFileReadOpen(fileName); // open LogFile to read
            using (fileHandle) {
                int i = 180;  // 180-255 = log file memory
                string wayLine = iFileStringRead(fileHandle); // read
                do {
                    wayLine = iFileStringRead(fileHandle); // read line 
                    if (wayLine != null) {
                        if (stringFunction.iStringFind(wayLine, ":", false) > -1) {
                            string[] parsed_values = stringFunction.iStringSplit(wayLine, ":"); //split
                            stringMemory.GlobalMemory[i] = parsed_values[1]; // set value
                        } else {
                            stringMemory.GlobalMemory[i] = wayLine;
                        }
                    }
                    i++; // increment by 1
                    if (i > 255) {
                        break; // Log file loading memory is 255
                    }
                } while (wayLine != null); // while line is not null (means not end of file)
                iFileCloseRead(fileHandle); // close
                return true; // data was loaded to be set to memory
            }
        } catch (Exception) {
            Debug.Log("Error: File not found! file name = " + fileName); // If error file not found
            return false; // data was not loaded
        }
    }

    // public member function to save log file
    public bool SaveLogFile( string fname ) {
        string line = string.Empty;
        string logLine = string.Empty;
        int i = 180;
        using StreamWriter fileHandle = iFileWriteOpen(fname); // opens file to write into
        logLine = stringMemory.GlobalMemory[i];
        var x = stringFunction.iStringValInt(logLine);
        x = x + 1;
        iFileStringWrite(fileHandle, "<G5 Galactic Highway Log File Version: " + x + ">", true);
        iFileStringWrite(fileHandle, i + ":" + x, false); // write
        i++; 
        do {
            logLine = stringMemory.GlobalMemory[i];
            line = line + logLine + "\n";
            iFileStringWrite(fileHandle, i + ":" + logLine, false); // write
            i++;
            if ( i > 255) {
                break; // Log file saving memory is 255
            }
        } while (logLine != null); // if line is not null (write log lines) 
        iFileStringWrite(fileHandle, "<G5 Galactic Highyway Log File End>", true); // write
        iFileCloseWrite(fileHandle); // close
        return true;
    }

    //public member function to delete File
    public void DeleteFile(string filePath) {
        if (!File.Exists(filePath)) {
            Debug.Log("Delete Error No " + filePath + " file exists");            
            return;
        }
        File.Delete(filePath); // delete file
        RefreshEditorProjectWindow(); // refresh editor project window - Unity Content Menu
    }

    // member function to reefresh editor project window - Unity Content Menu
    void RefreshEditorProjectWindow() {
    }

///////////////////////////////////////////////////////////////////////////////////////////////////////////////

    // handle txt data files 
    // returns a loaded file
    public string iFileLoadText(string fileName) {
        string fileData = "-1";
        if (fileName.Length == 0)
            return fileData;
        fileData = File.ReadAllText(fileName); // load file
        return fileData; // return file
    }

    //  Saves files from text.
    public void iFileSaveText(string Filename, string saveText) {
        File.WriteAllText(Filename, saveText);
    }

    //  open the file to read
    StreamReader iFileReadOpen(string fname) {
        StreamReader handle = new StreamReader(fname, Encoding.Default);
        return handle;
    }

    //  Then read lines from stream - file
    //            reads file selected by streamReader handle
    string iFileStringRead(StreamReader handle) { // to open text file and read a line
        return handle.ReadLine(); // read line
    }

    //  Once done, close the stream, or file. 
    //            close file that is open
    void iFileCloseRead(StreamReader handle) {
        handle.Close(); // close
    }

    //  open file to write (replaces its content)
    public StreamWriter iFileWriteOpen(string fname) { 
        StreamWriter Handle = new StreamWriter(fname, false);
        return Handle; // open
    }

    //  write line into file at the markings
    //            write into file file selected by Handle streamWriter
    public void iFileStringWrite(StreamWriter Handle, string line, bool OverWrite) {
        Handle.WriteLine(line);
    }

    //  Once done, close the stream, or file. 
    //            close file that is open
    public void iFileCloseWrite(StreamWriter Handle) {
        Handle.Close(); // close file
    }

    // method to get file data
    public FileInfo[] iFileDirectoryData(string SourceDirectory, string FileType) {
        DirectoryInfo dinfo = new DirectoryInfo(SourceDirectory);
        FileInfo[] Files = dinfo.GetFiles(FileType);
        return Files;
    }
}
