/*
 * Starts the application by choosing the Japanese or English string resources from the UI culture,
 * creating the SLL core object, setting up Windows Forms rendering and reading the command line. A
 * splash screen is shown unless a -cv, -cm or -cvClose switch is present. A first argument of
 * -FreeLicence opens Form1 at once. Otherwise the boot type from StartSetupParam decides whether
 * the process name is checked and which licence check runs, and a failed check ends the process
 * with exit code 0 before Form1 is run.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Globalization;
using System.Reflection;
using License;
using StartSetup;

namespace LeafThrough
{
    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// リソース文字列マネージャオブジェクト
        /// </summary>
        static private ResourceManager rm = null;

        /// <summary>
        /// SLLコアオブジェクト
        /// </summary>
        static public SLLCore SLLCoreObj = null;

        /// <summary>
        /// Assembly in which both ResourceManager base names are looked up.
        /// </summary>
        static Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();

        [STAThread]
        static void Main()
        {
            //-- リソース文字列マネージャオブジェクトを取得
            if (rm == null) {
                string curLoc;
                curLoc = CultureInfo.CurrentUICulture.ToString();

                // A culture name such as ja-JP selects the Japanese table, and any other name, for
                // example en-US, falls back to English.
                if (curLoc.StartsWith("ja")) {
                    rm = new ResourceManager("LeafThrough.LT_Resource.Ja_LT_Resource1", thisExe);
                } else {
                    rm = new ResourceManager("LeafThrough.LT_Resource.En_LT_Resource1", thisExe);
                }
            }
            
            SLLCoreObj = new SLLCore();

            // Both rendering settings must be applied before the first window, including the
            // splash, is created, because SetCompatibleTextRenderingDefault throws once a window
            // exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            /* 
             * Lauch parameters
             */
            string[] args = Environment.GetCommandLineArgs();

            bool isCVBoot = false;

            // GetCommandLineArgs puts the executable path at index 0, so the loop looks at it too,
            // but only an exact switch match counts.
            foreach (string s in args) {

                if (s == "-cv" || s == "-cm" || s=="-cvClose")
                {
                    isCVBoot = true;
                    break;
                }
            }

            if(!isCVBoot){
                //-- Show SplashForm                
                SplashForm.Splash.ShowSplash();
            }

            StartSetupParam startParam = new StartSetupParam(Environment.GetCommandLineArgs());

            // Avoid licence check if starting in with FreeLicence parameter  
            if (args.Length > 1 && args[1].CompareTo("-FreeLicence") == 0) {
                Application.Run(new Form1(startParam));
                return;
            }
            bool isCV = IsMyNameLeafThroughCV();
            
            // When the process name is LeafThroughCV, any boot type except NONE is refused and the
            // process exits.
            if (startParam.getBootType() != StartSetupParam.BootType.NONE && isCV) {
                MessageBox.Show("This application cannot be carried out directly.", "Error");
                Environment.Exit(0);
            }

            //-- Licence Check
            if (startParam.getBootType() != StartSetupParam.BootType.NONE && startParam.getBootType() != StartSetupParam.BootType.MODELESS) {
                if (startParam.getBootType() == StartSetupParam.BootType.FROM_WS) {
                    try {
                        int errorId = SLLCoreObj.CheckLicense();
                        // In trial mode the remaining days are shown unless GetRemainingDays
                        // returns -1.
                        if ((errorId == 0) || (errorId == -103)) {                   //// No Error or Expired
                            if (SLLCoreObj.GetLicenseMode() == SLLCore.LicenseMode.TrialMode) {
                                int remainingDays;
                                remainingDays = SLLCoreObj.GetRemainingDays(true);
                                if (remainingDays != -1) {
                                    MessageBox.Show(rm.GetString("MS_TRIAL_VERSION") + remainingDays + rm.GetString("MS_DAYS"));
                                }
                            }
                        } else {
                            string notice1 = "";

                            // Only -1 and -10 get an explanatory text, so any other code shows
                            // just the number, for example "SLL Error Code : -5".
                            if (errorId == -1) {
                                notice1 = rm.GetString("MS_NO_LICENSE");

                            } else if (errorId == -10) {
                                notice1 = rm.GetString("MS_TRIAL_0_DAYS");
                            }

                            MessageBox.Show(
                                                       "SLL Error Code : " + errorId + notice1,
                                "The license was denied.");

                            Environment.Exit(0);
                        }	
                    } catch (Exception) {
                        Environment.Exit(0);
                    }				
                } else {                    
                    try {
                        // Probation is checked only when StartSetupParam reports a version type
                        // mismatch, and a false result from checkProbation ends the process.
                        if (!startParam.getIsRightVerType())
                        {
                            License.CLICManageProbation cmp = new License.CLICManageProbation(startParam.getBuyLicenseUrl());

                        if (!cmp.checkProbation())
                        {
                            Environment.Exit(0);
                        }
                        }
                    } catch (Exception) {
                        Environment.Exit(0);
                    }
                }
            }

            Application.Run(new Form1(startParam));
        }

        //-- 自身の起動用アプリケーション名を取得する

        static private bool IsMyNameLeafThroughCV()
        {
            // ProcessName is the executable name without its extension, so this is true when the
            // program runs from LeafThroughCV.exe.
            Process curProc = System.Diagnostics.Process.GetCurrentProcess();

            if(curProc.ProcessName == "LeafThroughCV"){
                return true;
            }

            return false;
        }

        //-- 自身の起動用アプリケーション名を取得する

        static private bool IsMyNameLeafThroughFV()
        {
            Process curProc = System.Diagnostics.Process.GetCurrentProcess();

            if (curProc.ProcessName == "LeafThroughFV")
            {
                return true;
            }

            return false;
        }
    }
}
