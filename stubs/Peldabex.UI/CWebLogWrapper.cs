// Stand-in for the analytics service: each report is written to Trace and nothing is sent.
using System.Diagnostics;

namespace WebLogWrapper
{
    public class CWebLogWrapper
    {
        private static readonly CWebLogWrapper instance = new CWebLogWrapper();

        public static CWebLogWrapper GetInstance()
        {
            return instance;
        }

        public void GAReport(string uid, string category, string actionName, string label, string action,
            string optLabel, string optValue)
        {
            Trace.WriteLine(string.Join("|", uid, category, actionName, label, action, optLabel, optValue));
        }
    }
}
