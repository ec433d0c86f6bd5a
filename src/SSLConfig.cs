/*
 * Reads the meter setup XML file into memory as a list of lines and finds the CAN number in the
 * text of the MeterComPort element. It can also rewrite that file with every occurrence of the CAN
 * replaced by a BPN. ReadFile must run first, because the other two methods work only on the lines
 * it stores and check the flag it sets. Progress messages are raised through the SSLConfigStatus
 * event. Before SaveFile writes, it keeps the previous file under a name with "(OLD)" in front.
 */
using System;
using System.IO;
using System.Collections;

namespace can2bpn
{
    class SSLConfig
    {
        private string ssl_file_path = @"C:\ProgramData\SendSuite Live\SendSuite Live Meter Setup.xml";
        private string ssl_file_token = @"<MeterComPort>";
        /// <summary>
        /// Holds the file's lines in order, and stays null until ReadFile finds the file.
        /// </summary>
        private ArrayList ssl_file;
        /// <summary>
        /// Set to true by ReadFile once the file has been read, and nothing here sets it back to
        /// false.
        /// </summary>
        private bool ssl_file_flag;
        private string ssl_file_can;
        
        // Define the event handlres.
        public event EventHandler<CustomEventArgs> SSLConfigStatus;
        // Define what actions to take when the event is raised.
        protected virtual void OnSSLConfigStatus(CustomEventArgs e)
        {
            // Copying the delegate to a local keeps it from becoming null if a handler
            // unsubscribes between the check and the call.
            EventHandler<CustomEventArgs> handler = SSLConfigStatus;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public string FilePath
        {
            get { return ssl_file_path; }
        }

        public bool FileFound
        {
            get { return ssl_file_flag; }
        }

        public bool ReadFile()
        {
            OnSSLConfigStatus(new CustomEventArgs("Checking For File: " + ssl_file_path));

            if (File.Exists(ssl_file_path))
            {
                OnSSLConfigStatus(new CustomEventArgs(ssl_file_path + " Found"));

                // A fresh list is made on each read, so reading again replaces the lines and does
                // not append to them.
                ssl_file = new ArrayList();

                using (StreamReader sr = new StreamReader(ssl_file_path))
                {
                    while (sr.EndOfStream != true)
                    {
                        ssl_file.Add(sr.ReadLine());
                    }
                }

                ssl_file_flag = true;
            }

            return ssl_file_flag;
        }

        public bool SaveFile(string CAN, string BPN)
        {
            try
            {
                // Each stored line produces exactly one entry, in the same order, so the array
                // ends up exactly full.
                string[] linesArray = new string[ssl_file.Count];
                int i = 0;

                if (ssl_file_flag)
                {
                    // Get the Line
                    foreach (string each_line in ssl_file)
                    {
                        int temp = each_line.IndexOf(CAN);
                        // A match anywhere in the line, the start included, is replaced.
                        if (temp >= 0)
                        {
                            // Replace swaps every occurrence in the line, so with CAN "123" and
                            // BPN "456" the line "A-123-123" becomes "A-456-456".
                            linesArray[i] = each_line.Replace(CAN, BPN);
                            i++;
                        }
                        else
                        {
                            linesArray[i] = each_line;
                            i++;
                        }
                    }

                    // The backup name puts "(OLD)" before the file name, and any earlier backup is
                    // deleted because File.Move throws when the destination exists.
                    if (File.Exists(ssl_file_path.Replace("SendSuite Live Meter Setup", "(OLD)SendSuite Live Meter Setup")) == true)
                    {
                        File.Delete(ssl_file_path.Replace("SendSuite Live Meter Setup", "(OLD)SendSuite Live Meter Setup"));
                    }
                    
                    File.Move(ssl_file_path, ssl_file_path.Replace("SendSuite Live Meter Setup", "(OLD)SendSuite Live Meter Setup"));
                    
                    using (StreamWriter sw = new StreamWriter(ssl_file_path))
                    {
                        foreach (string strings in linesArray)
                        {
                            sw.WriteLine(strings);
                        }
                    }
                }

                // Also reached when the flag is false, in which case nothing is written.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception writes its message to this text file, replacing what it held, and
                // the method returns false.
                using (StreamWriter sw = new StreamWriter(@"C:\ProgramData\SendSuite Live\can2bpn.txt"))
                {
                    sw.WriteLine(ex.Message);
                }

                return false;
            }
            
        }

        public string GetCanNumberFromFile()
        {
            string can = string.Empty;
            
            OnSSLConfigStatus(new CustomEventArgs("Looking for CAN Number in File"));

            if (ssl_file_flag)
            {
                foreach (string each_line in ssl_file)
                {
                    int temp = each_line.IndexOf(ssl_file_token);
                    // A token anywhere in the line, the start included, is taken.
                    if (temp >= 0)
                    {
                        // Points at the first character after the opening tag, which is where the
                        // element's text begins.
                        int start_index = temp + ssl_file_token.Length;
                        char[] tmpCanNumber = new char[255];
                        int tmp = 0;

                        // Copies characters up to the next '<', normally the closing tag, into a
                        // 255-character buffer.
                        while (each_line[start_index]!='<')
                        {
                            tmpCanNumber[tmp] = each_line[start_index];
                            tmp++;
                            start_index++;
                        }
                        
                        ssl_file_can = new string(tmpCanNumber);
                        // Slots of the buffer that were never filled hold '\0', and Trim removes
                        // them.
                        ssl_file_can = ssl_file_can.Trim('\0'); // Remove the unused characters of the buffer

                        // Keeps only the text after the last '-', so "AB-12345" gives "12345", and
                        // with no dash the whole text is kept.
                        can = ssl_file_can.Substring(ssl_file_can.LastIndexOf('-') + 1);

                        OnSSLConfigStatus(new CustomEventArgs("CAN Number Found"));

                        // Only the first line that contains the token is used.
                        break;
                    }
                }
            }

            // Empty when the file was never read or no line holds the token.
            return can;
        }


    }
}
