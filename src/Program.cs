using System;
using System.Security.Principal;
using System.Windows;
using Microsoft.Win32;
using System.Security;

namespace WMDCRegistryUpdate
{
    class Program
    {
        static void Main(string[] args)
        {
            
             Console.WriteLine("Example Systems Inc - Windows 10 WMDC Compatiblity Registry Update.");

            // Attempts to change the DWORD value [SvcHostSplitDisable] in the keys HKLM\System\CurrentControlSet\Services\RapiMgr and HKLM\System\CurrentControlSet\Services\WcesComm
            try
            {
                // We must have write permissions, so we open the sub-key as true [Administrator].
                RegistryKey RapiMgr_regKey = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\RapiMgr", true);
                // A missing key (the service is not installed) is reported, and nothing is changed.
                if (RapiMgr_regKey == null) { Console.WriteLine("Registry key not found:\n\t HKLM\\System\\CurrentControlSet\\Services\\RapiMgr"); return; }

                // Set Values
                RapiMgr_regKey.SetValue("SvcHostSplitDisable", 1);


                // Update console
                Console.WriteLine("Updated Registry:\n\t HKLM\\System\\CurrentControlSet\\Services\\RapiMgr SvcHostSplitDisable=1");

                // We are responsible to ensure all reg keys are closed.
                RapiMgr_regKey.Close();

                // This opens the WcesComm key. If it is missing or throws, the
                // RapiMgr change above has already been written and stays.
                RegistryKey WcesComm_regKey = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\WcesComm", true);
                if (WcesComm_regKey == null) { Console.WriteLine("Registry key not found:\n\t HKLM\\System\\CurrentControlSet\\Services\\WcesComm"); return; }
                // An int value is stored as a DWORD, so SvcHostSplitDisable becomes REG_DWORD 1.
                WcesComm_regKey.SetValue("SvcHostSplitDisable", 1);
                Console.WriteLine("Updated Registry: \n\t HKLM\\System\\CurrentControlSet\\Services\\WcesComm SvcHostSplitDisable=1");
                // We are responsible to ensure all reg keys are closed.
                WcesComm_regKey.Close();
                Console.WriteLine("Completed.");


            }// In the event we do not have Permissions, show error and exit.
            catch (System.Security.SecurityException)
            {
                // Opening a key for writing without rights throws SecurityException. Once it is
                // thrown, no later key in the try block is attempted.
                Console.WriteLine("This utilty must be run as Administrator");
            }
            finally
            {
                // This runs on success and on failure, so the window stays open until a key is
                // pressed.
                Console.WriteLine("Press any key to exit...");
                Console.ReadKey();
            }

        }
    }
}
