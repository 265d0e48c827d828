/*
 * Reads a whole text file into a string; on any exception it shows the message in a dialog and
 * returns an empty string, so callers cannot tell a failure from an empty file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LensDriverController.Logic
{
    public static class FileReader
    {
        public static string GetTextFileContents(string path)
        {
            string data = string.Empty;
            try
            {
                data = File.ReadAllText(path);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            return data;

        }
    }
}
