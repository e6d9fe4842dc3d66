namespace Quest.Tuning.Common
{
    /// <summary>What the product's modules share.</summary>
    public static class TBaseCommon
    {
        /// <summary>The module that opens a shared dialog.</summary>
        public enum ProductModule
        {
            PlanGuideExpplorer
        }
    }
}
