using System;
using System.Windows.Forms;

namespace DiagnosisEasyMailTool
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // Visual styles are what let the list show its groups.
            Application.EnableVisualStyles();
            Application.Run(new frmDiagnosis());
        }
    }
}
