namespace ValnoLor.Client.Service
{
    /// <summary>
    /// Sent by name as ReportFeedback's feedbackType.
    /// </summary>
    public enum FeedbackType
    {
        Exception
    }
}
