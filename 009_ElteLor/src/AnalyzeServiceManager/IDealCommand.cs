namespace ElteLor.AnalyzeServiceManager
{
    /// <summary>
    /// The add-in's side of the analysis service's replies: AnalyzeServiceManager hands each reply on to it.
    /// </summary>
    public interface IDealCommand
    {
        void DealErrorInformation(string errorText);
        void DealDebugInformation(string debugText);
        void DealServiceStateChanged(string state);
        void DealAnalyzeEmailsCount(int count);
        void DealAnalyzeSerialnumber(int value);
        void DealPromptMessage(string message);
        void DealEmailSubject(string subject);
        void DealOneEmailAnalyzeComplated(int emailID);
        void DealOneEmailToDBComplated(int emailID, string entryID);
        void DealAnalyzeComplated(string analyzeType, int totalTimeConsuming, int totalEmails, double analysisSpeed);
        void DealAnalyzeBlocked();
    }
}
