namespace Quest.Tuning.Common
{
    /// <summary>A group of jobs (a session) that the controllers pass around.</summary>
    public interface IGroup
    {
        IGroup CloneWithoutJobs();
    }
}
