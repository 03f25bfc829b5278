/*
 * Manages a trial-or-key license by keeping one value in a fixed file under the Windows system
 * folder. InstallProgram writes either the current Hebrew-calendar timestamp packed into a long,
 * or a supplied key once it matches the key derived from the machine name. CheckIsInstalled later
 * reads the file's first line. If that line equals the derived key, the user gets full access;
 * otherwise the line is unpacked as a timestamp and checked against the trial window. DateToMispar
 * and MisparToDate are inverse packings shared by the install and check paths.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace Nikkud
{
    class Install
    {
        /// <summary>
        /// Length of the trial, added to the stored install timestamp in both DaysToTmpProgram and
        /// CheckIsInstalled.
        /// </summary>
        public const int DAYS_TO_TRIAL = 7;
        private string _password = string.Empty;

        public Install() { }
        public Install(string pPassword)
        {
            _password = pPassword; ;
        }
        private string GetLocalIPAddress()
        {
            var host = Dns.GetHostEntry(Dns.GetHostName());

            // Returns the first IPv4 address among the host's addresses and throws if there is
            // none.
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {

                    return ip.ToString();
                }

            }
            throw new Exception("Local IP Address Not Found!");
        }

        public static int DaysToTmpProgram()
        {
            long _num = GetInstallDate();
            // TimeSpan.Days truncates toward zero, so 6.5 days left gives 6, and the result goes
            // negative once the trial has ended.
            return (MisparToDate(_num).AddDays(DAYS_TO_TRIAL) - DateTime.Now).Days;
        }

        public static string GetEncriptedComputerName()
        {
            string _compuerName = System.Environment.MachineName;

            string retnName = string.Empty;
            for (int i = 0; i < _compuerName.Length; i++)
                retnName += (Convert.ToInt32(_compuerName[i]) + i) + ".";
            return retnName;
        }
        private static long GetInstallDate()
        {
            string _filePath = GetPasswordFile();
            try
            {
                return (long)Convert.ToDouble(File.ReadAllText(_filePath));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false only when a non-empty key differs from CreateKey; write failures surface
        /// as an exception.
        /// </summary>
        public bool InstallProgram()
        {
            long _num = DateToMispar(DateTime.Now);
            if(_password!=null && _password!=string.Empty)//gets permanent password from a company
            {
                var _strPassword = CreateKey();
                if (_strPassword != _password)                
                    return false;
            }
            try
            {
                // When a key is set, the second write replaces this timestamp, so the file holds
                // the key and CheckIsInstalled takes its ReadWrite branch.
                File.WriteAllText(GetPasswordFile(), _num.ToString());
                if (_password != string.Empty)
                    File.WriteAllText(GetPasswordFile(), _password);
            }
            catch (Exception)
            {

                throw new Exception("אין למשתמש זה הרשאת מנהל מערכת.");
            }
            return true;
        }

        private static long DateToMispar(DateTime pDate)
        {
            DateTime _dateTime = pDate;
            HebrewCalendar _hcal = new HebrewCalendar();
            int y = _hcal.GetYear(_dateTime), m = _hcal.GetMonth(_dateTime);
            int d = _hcal.GetDayOfMonth(_dateTime);
            // Packs the digits as year, month, day, hour, minute, second; Hebrew 5784, month 7,
            // day 15, 13:05:09 gives 57840715130509.
            long _num = ((y) * (10000000000))
                            + ((m) * (100000000))
                            + ((d) * (1000000))
                            + ((_dateTime.Hour) * (10000))
                            + ((_dateTime.Minute) * (100))
                            + (_dateTime.Second);
            return _num;
        }

        private static string GetDBFileName()
        {
            return DBAccess.GetDBFilePath();
        }

        private static string GetPasswordFile()
        {
            // Fixed path in the system folder; writing there usually needs administrator rights.
            string _systemFolder = @"C:/Windows/System32/nhfl.hfl";
            return _systemFolder;
        }

        private static string CreateKey()
        {
            string _compuerName = System.Environment.MachineName;

            string retnName = string.Empty;
            for (int i = 0; i < _compuerName.Length; i++)
                retnName += (Convert.ToInt32(_compuerName[i]) + 148 - (i * 3));
            retnName = retnName.Substring(2, retnName.Length - 5);
            return retnName;
        }

        private static DateTime MisparToDate(long pDate)
        {
            DateTime _dateTime;
            long _num = pDate;
            // Peels two digits at a time, reversing DateToMispar: 57840715130509 yields s=9, n=5,
            // h=13, d=15, m=7, y=5784.
            int s = (int)(pDate % 100); _num /= 100;
            int n = (int)(_num % 100); _num /= 100;
            int h = (int)(_num % 100); _num /= 100;
            int d = (int)(_num % 100); _num /= 100;
            int m = (int)(_num % 100); _num /= 100;
            int y = (int)_num;
            try
            {
                // Out-of-range parts, as from an altered file, make ToDateTime throw, and the
                // error is rethrown with a fixed message.
                _dateTime = new HebrewCalendar().ToDateTime(y, m, d, h, n, s, 0);
            }
            catch (Exception)
            {
                throw new Exception("קובצי מערכת שובשו.");
            }
            return _dateTime;
        }

        private static long GetInstallDate(string pInstallDate)
        {
            try
            {
                // Parses through double and then truncates to long.
                return (long)Convert.ToDouble(pInstallDate);
            }
            catch (Exception)
            {
                throw new Exception("ארעה שגיאה 001 במהלך בדיקת התקנת התוכנה על מחשב זה.");
            }
        }

        /// <summary>
        /// Returns NotAccessed when either file is missing, and an empty password file makes
        /// lines[0] throw. An unpacking failure in the trial branch is swallowed, so the result
        /// stays NotAccessed.
        /// </summary>
        internal static PermissionLevel CheckIsInstalled()
        {
            string _dbFilePath = GetDBFileName();
            string _passwordFile = GetPasswordFile();
            string _strPassword;

            PermissionLevel retnPermissionLevel = PermissionLevel.NotAccessed;
            if (File.Exists(_dbFilePath))
            {
                _strPassword = CreateKey();
                if (File.Exists(_passwordFile))
                {
                    string[] lines = System.IO.File.ReadAllLines(_passwordFile);
                    if (lines[0] == _strPassword)
                    {
                        retnPermissionLevel = PermissionLevel.ReadWrite;
                    }
                    else
                    {
                        var _installDate = GetInstallDate(lines[0]);
                        try
                        {
                            if (MisparToDate(_installDate).AddDays(DAYS_TO_TRIAL) < DateTime.Now)
                                retnPermissionLevel = PermissionLevel.DatePassed;
                            else
                                retnPermissionLevel = PermissionLevel.TempReadWrite;
                        }
                        catch (Exception)
                        {
                        }


                    }
                }
            }
            return retnPermissionLevel;
        }

        internal static string GetManagerPassword()
        {
            string retnPass;
            // Takes the last two digits of the current Hebrew year, so 5784 gives "84". Because
            // the year is placed on both sides, the result changes every Hebrew year.
            string _year = new HebrewCalendar().GetYear(DateTime.Now).ToString().Substring(2);
            retnPass = _year + @"MANAGER_PASSWORD_PLACEHOLDER" + _year;
            return retnPass;
        }
        /// <summary>
        /// CheckIsInstalled produces only NotAccessed, DatePassed, TempReadWrite or ReadWrite.
        /// </summary>
        public enum PermissionLevel
        {
            NotAccessed = 0,
            DatePassed = 1,
            TmpRead = 2,
            TempReadWrite = 3,
            Read = 4,
            ReadWrite = 5,
        }
    }
}
