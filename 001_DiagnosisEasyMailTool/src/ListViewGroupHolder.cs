using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace DiagnosisEasyMailTool
{
    /// <summary>
    /// Holds one list group in frmDiagnosis.resx and gives a new ListViewGroup when read: Mono
    /// cannot add a deserialized ListViewGroup that has no items to a ListView (its item list
    /// stays null).
    /// </summary>
    [Serializable]
    internal sealed class ListViewGroupHolder : IObjectReference
    {
        private string header;

        private string name;

        public object GetRealObject(StreamingContext context)
        {
            return new ListViewGroup(this.header, HorizontalAlignment.Left) { Name = this.name };
        }
    }
}
