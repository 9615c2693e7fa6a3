using System;

namespace DiagnosisEasyMailTool
{
    /// <summary>A check group starts: its title and how many findings it has.</summary>
    public class DiagnosisStartEventArgs : EventArgs
    {
        public DiagnosisStartEventArgs(string inofmation, int max)
        {
            this.Inofmation = inofmation;
            this.Max = max;
        }

        public string Inofmation { get; private set; }

        public int Max { get; private set; }
    }

    /// <summary>One finding of group GroupIndex (0 to 4); Value counts the findings so far.</summary>
    public class DiagnosisProgressEventArgs : EventArgs
    {
        public DiagnosisProgressEventArgs(string inofmation, int groupIndex, int value)
        {
            this.Inofmation = inofmation;
            this.GroupIndex = groupIndex;
            this.Value = value;
        }

        public string Inofmation { get; private set; }

        public int GroupIndex { get; private set; }

        public int Value { get; private set; }
    }

    /// <summary>A group is done: Successful when nothing in it is missing.</summary>
    public class DiagnosisCompletedEventArgs : EventArgs
    {
        public DiagnosisCompletedEventArgs(bool successful, int groupIndex)
        {
            this.Successful = successful;
            this.GroupIndex = groupIndex;
        }

        public bool Successful { get; private set; }

        public int GroupIndex { get; private set; }
    }
}
